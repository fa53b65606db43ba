// Plain stand-in for the host CMS: form definitions (CMS.FormEngine), read from the classes in cms-data.xml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CMS.FormEngine
{
    public enum FormFieldDataTypeEnum
    {
        Text,
        LongText,
        Integer,
        LongInteger,
        Decimal,
        DecimalNumber = Decimal,
        DateTime,
        Boolean,
        BooleanCheckBox = Boolean
    }

    public enum FormFieldControlTypeEnum
    {
        TextBoxControl,
        CustomUserControl
    }

    public interface IFormItem
    {
    }

    public class FormCategoryInfo : IFormItem
    {
        public string CategoryName { get; set; }
    }

    public class FormFieldInfo : IFormItem
    {
        public string Name { get; set; }

        public string Caption { get; set; }

        public FormFieldDataTypeEnum DataType { get; set; }

        public FormFieldControlTypeEnum FieldType { get; set; }

        public bool Visible { get; set; } = true;

        public Hashtable Settings { get; } = new Hashtable(StringComparer.OrdinalIgnoreCase);
    }

    public class FormInfo
    {
        public List<IFormItem> ItemsList { get; } = new List<IFormItem>();

        public FormFieldInfo GetFormField(string fieldName)
        {
            return ItemsList.OfType<FormFieldInfo>().FirstOrDefault(x => x.Name == fieldName);
        }

        public IEnumerable<FormFieldInfo> GetFields(bool visible, bool invisible)
        {
            return ItemsList.OfType<FormFieldInfo>().Where(x => x.Visible ? visible : invisible);
        }
    }

    public static class FormHelper
    {
        /// <summary>
        /// Builds a new form info from the definition of the class.
        /// </summary>
        public static FormInfo GetFormInfo(string className, bool clone)
        {
            // The clone argument is ignored, and every call builds a new form info from the class
            // definition, while the CMS helper returns a copy only when clone is true.
            var formInfo = new FormInfo();
            var definition = CMSData.Root.Elements("class").First(x => (string)x.Attribute("name") == className);
            foreach (var element in definition.Elements())
            {
                if (element.Name == "category")
                {
                    formInfo.ItemsList.Add(new FormCategoryInfo { CategoryName = (string)element.Attribute("name") });
                    continue;
                }

                var field = new FormFieldInfo
                {
                    Name = (string)element.Attribute("name"),
                    Caption = (string)element.Attribute("caption"),
                    DataType = (FormFieldDataTypeEnum)Enum.Parse(typeof(FormFieldDataTypeEnum), (string)element.Attribute("type")),
                    FieldType = (FormFieldControlTypeEnum)Enum.Parse(typeof(FormFieldControlTypeEnum), (string)element.Attribute("control") ?? "TextBoxControl")
                };
                field.Settings["controlname"] = (string)element.Attribute("controlname") ?? "textboxcontrol";
                formInfo.ItemsList.Add(field);
            }

            return formInfo;
        }
    }
}
