using System;
using System.Linq;
using System.Web.UI.WebControls;

using CMS.ExtendedControls;
using CMS.FormControls;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents UI to render an <see cref="EntityAttributeInfo"/> instance in the administration interface.
    /// </summary>
    public sealed class DataComFormItem
    {
        /// <summary>
        /// Gets or sets the value rendered as 'Vybrat vlastní hodnotu' in the first column.
        /// </summary>
        /// <value>'Vybrat vlastní hodnotu' value</value>
        public CheckBox CheckboxControl
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value rendered as 'Nabízená hodnota' in the second column.
        /// </summary>
        /// <value>'Nabízená hodnota' value</value>
        public Label LabelControl
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the metadata about the hosting form control.
        /// </summary>
        /// <value>Hosting form control metadata</value>
        public FormFieldInfo FieldInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the metadata about the data.com entity attribute.
        /// </summary>
        /// <value>Data.com entity attribute metadata</value>
        public EntityAttributeInfo EntityAttributeInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the mapper strategy to use for the data.com to administration interface mapping.
        /// </summary>
        /// <value>Mapper strategy</value>
        public EntityAttributeMapperBase EntityAttributeMapper
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the formatter strategy if the data.com entity attribute value should be formatted during the
        /// value generation.
        /// </summary>
        /// <value>Formatter strategy</value>
        public IEntityAttributeFormatter EntityAttributeFormatter
        {
            get;
            set;
        } 

        /// <summary>
        /// Initializes the instance with the given entity and UI controls.
        /// </summary>
        /// <param name="entity">Source entity</param>
        /// <param name="editorControls">Form editing controls</param>
        /// <param name="mergeHint">Value indicating whether relevant items in the form and labels should be highlighted to
        /// simplify the merging process</param>
        /// <param name="mergeHintAttributes">Specific fields which should be highlighted when the merge hint mode is enabled</param>
        public void Initialize(object entity, StringSafeDictionary<EditingFormControl> editorControls, bool mergeHint, string[] mergeHintAttributes)
        {
            LabelControl.Text = HTMLHelper.HTMLEncode(EntityAttributeMapper.GetEntityAttributeDisplayValue(entity, EntityAttributeFormatter));
            if (string.IsNullOrEmpty(LabelControl.Text))
            {
                LabelControl.Text = HTMLHelper.HTMLEncode(ResHelper.GetString("datacom.noattributevalue"));
                LabelControl.Style.Add("color", "#999999");
            }

            EditingFormControl editor = editorControls[FieldInfo.Name];
            var value = EntityAttributeMapper.GetFormFieldValue(FieldInfo, entity, EntityAttributeFormatter);
            if ((value != null) && !string.Empty.Equals(value)
                && EntityAttributeMapper.IsCompatibileWithFormField(FieldInfo))
            {
                CheckboxControl.Enabled = true;
                if (mergeHint &&
                    ((mergeHintAttributes == null) || mergeHintAttributes.Contains(EntityAttributeInfo.Name)))
                {
                    // The merge hint algorithm works by simply determining whether the value of the form editing control
                    // is the same as the corresponding value present in the given entity instance
                    // The algorithm will return false positive/negative result i.e. will incorrectly designate the
                    // value as changed/unchanged if the data is poorly formatted
                    var formEditingValue = editor.Value;
                    if (EntityAttributeMapper.SupportsDependentStateField &&
                        FieldInfo.Settings.ContainsKey("DataCom.StateField"))
                    {
                        var countrySelectorAdapter = new CountrySelectorAdapter(editor.NestedControl);
                        formEditingValue = countrySelectorAdapter.Value;
                        if (!formEditingValue.Equals(value))
                        {
                            CheckboxControl.Checked = true;
                        }
                    }
                    else if ((formEditingValue == null) || !AttributeValueEquals(value, formEditingValue, FieldInfo))
                    {
                        CheckboxControl.Checked = true;
                    }
                }
            }
            else
            {
                // Attribute value cannot be set if a value is not present in the data.com entity instance
                CheckboxControl.Enabled = false;
                if (mergeHint)
                {
                    CheckboxControl.Checked = false;
                }
            }
        }

        private bool AttributeValueEquals(object attributeValue, object value, FormFieldInfo field)
        {
            switch (field.DataType)
            {
                case FormFieldDataTypeEnum.Boolean:
                    return attributeValue.Equals(ValidationHelper.GetBoolean(value, false));
                case FormFieldDataTypeEnum.DateTime:
                    return attributeValue.Equals(ValidationHelper.GetDateTime(value, DateTimeHelper.ZERO_TIME));
                case FormFieldDataTypeEnum.Decimal:
                    var attributeValueDecimal = (double)((decimal)attributeValue);
                    var valueDecimal = ValidationHelper.GetDouble(value, 0);
                    return (Math.Abs(valueDecimal - attributeValueDecimal) < 1e-3);
                case FormFieldDataTypeEnum.Integer:
                    return attributeValue.Equals(ValidationHelper.GetInteger(value, 0));
                case FormFieldDataTypeEnum.LongInteger:
                    return attributeValue.Equals(ValidationHelper.GetLong(value, 0));
                case FormFieldDataTypeEnum.Text:
                    return attributeValue.Equals(ValidationHelper.GetString(value, String.Empty));
                case FormFieldDataTypeEnum.LongText:
                    return attributeValue.Equals(ValidationHelper.GetString(value, String.Empty));
                default:
                    throw new Exception(string.Format("[DataComFormItem.CompareValues]: Invalid form field type {0}.", field.DataType));
            }
        }
    }
}
