// Plain stand-in for the host CMS: the form controls (CMS.FormControls, CMS.ExtendedControls) on System.Web.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.OnlineMarketing;
using CMS.SettingsProvider;
using CMS.SiteProvider;

namespace CMS.FormControls
{
    /// <summary>
    /// A control that edits the value of one form field; it names its own child controls.
    /// </summary>
    public abstract class FormEngineUserControl : Control, INamingContainer
    {
        public abstract object Value { get; set; }

        public bool StopProcessing { get; set; }
    }

    /// <summary>
    /// The plain text box that edits any field whose control is not otherwise known.
    /// </summary>
    public class TextBoxControl : FormEngineUserControl
    {
        private readonly TextBox mTextBox = new TextBox { ID = "txtText" };

        public TextBoxControl()
        {
            Controls.Add(mTextBox);
        }

        public override object Value
        {
            get { return mTextBox.Text; }
            set { mTextBox.Text = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }
    }

    /// <summary>
    /// The state list of a country selector.
    /// </summary>
    public class StateSelector : FormEngineUserControl
    {
        public readonly DropDownList States = new DropDownList { ID = "drpStates" };

        public StateSelector()
        {
            Controls.Add(States);
        }

        /// <summary>
        /// The code name of the state selected in the list.
        /// </summary>
        public override object Value
        {
            get { return States.SelectedValue; }
            set { States.SelectedIndex = States.Items.IndexOf(States.Items.FindByValue(Convert.ToString(value))); }
        }
    }

    /// <summary>
    /// The "countryselector" control: a country and, where the country has states, a state, both by code name.
    /// Its value is the country ID.
    /// </summary>
    public class CountrySelector : FormEngineUserControl
    {
        private readonly PlaceHolder plcStates = new PlaceHolder { ID = "plcStates" };
        private readonly StateSelector uniSelectorState = new StateSelector { ID = "uniSelectorState" };
        private readonly DropDownList drpCountry = new DropDownList { ID = "drpCountry" };

        public CountrySelector()
        {
            drpCountry.Items.Add(new ListItem("", ""));
            drpCountry.Items.AddRange(CountryInfoProvider.GetCountries(null, "CountryDisplayName").Select(x => new ListItem(x.CountryDisplayName, x.CountryName)).ToArray());
            Controls.Add(drpCountry);
            plcStates.Controls.Add(uniSelectorState);
            Controls.Add(plcStates);
        }

        public string CountryName
        {
            get { return drpCountry.SelectedValue; }
            set { drpCountry.SelectedIndex = drpCountry.Items.IndexOf(drpCountry.Items.FindByValue(value ?? "")); }
        }

        public string StateName
        {
            get { return uniSelectorState.Value as string; }
            set
            {
                ReloadData(true);
                uniSelectorState.Value = value;
            }
        }

        public override object Value
        {
            get
            {
                var country = CountryInfoProvider.GetCountryInfo(CountryName);
                return country != null ? country.CountryID : (int?)null;
            }
            set
            {
                var country = CountryInfoProvider.GetCountryInfo(ValidationHelper.GetInteger(value, 0));
                CountryName = country != null ? country.CountryName : "";
            }
        }

        /// <summary>
        /// Fills the state list with the states of the selected country, keeping the selected state.
        /// </summary>
        public void ReloadData(bool forceReload)
        {
            var country = CountryInfoProvider.GetCountryInfo(CountryName);
            var state = uniSelectorState.Value;
            uniSelectorState.States.Items.Clear();
            uniSelectorState.States.Items.Add(new ListItem("", ""));
            if (country != null)
            {
                uniSelectorState.States.Items.AddRange(StateInfoProvider.GetCountryStates(country.CountryID).Select(x => new ListItem(x.StateDisplayName, x.StateName)).ToArray());
            }

            uniSelectorState.Value = state;
            plcStates.Visible = uniSelectorState.States.Items.Count > 1;
        }
    }

    /// <summary>
    /// Holds the control that edits one field.
    /// </summary>
    public class EditingFormControl : Control
    {
        public EditingFormControl(FormFieldInfo fieldInfo, FormEngineUserControl nestedControl)
        {
            FieldInfo = fieldInfo;
            NestedControl = nestedControl;
            Controls.Add(nestedControl);
        }

        public FormFieldInfo FieldInfo { get; private set; }

        public FormEngineUserControl NestedControl { get; private set; }

        public object Value
        {
            get { return NestedControl.Value; }
            set { NestedControl.Value = value; }
        }
    }

    /// <summary>
    /// Lays the fields of a form out into its panel: a label, an editing control and an error label each.
    /// </summary>
    public class Layout
    {
        private readonly BasicForm mForm;

        public Layout(Panel panel, BasicForm form)
        {
            FormPanel = panel;
            mForm = form;
        }

        public Panel FormPanel { get; private set; }

        public virtual void LoadLayout()
        {
            foreach (var field in mForm.FormInformation.GetFields(true, false))
            {
                CreateFieldLabel(field);
                CreateEditingFormControl(field);
                CreateErrorLabel(field);
            }
        }

        protected void AddControlToPanel(Control control)
        {
            FormPanel.Controls.Add(control);
        }

        protected void AddControlToPanel(Control control, FormFieldInfo field)
        {
            AddControlToPanel(control);
        }

        protected void CreateFieldLabel(FormFieldInfo field)
        {
            AddControlToPanel(new Label { ID = field.Name + "_lbl", Text = HTMLHelper.HTMLEncode(field.Caption ?? field.Name) });
        }

        /// <summary>
        /// Creates the control that the field's "controlname" setting names, holding the data's value.
        /// </summary>
        protected void CreateEditingFormControl(FormFieldInfo field)
        {
            FormEngineUserControl control = (field.Settings["controlname"] as string) == "countryselector" ? (FormEngineUserControl)new CountrySelector() : new TextBoxControl();
            control.ID = field.Name;
            var editingControl = new EditingFormControl(field, control) { ID = field.Name + "_edit" };
            editingControl.Value = mForm.Data.GetValue(field.Name);
            mForm.FieldEditingControls[field.Name] = editingControl;
            AddControlToPanel(editingControl);
        }

        protected void CreateErrorLabel(FormFieldInfo field)
        {
            AddControlToPanel(new Label { ID = field.Name + "_err" });
        }
    }

    /// <summary>
    /// A form that edits a contact or an account by its form definition; it names its own child controls.
    /// </summary>
    public class BasicForm : Panel, INamingContainer
    {
        protected Panel formPanel = new Panel { ID = "pnlForm" };

        public BasicForm()
        {
            Controls.Add(formPanel);
        }

        public FormInfo FormInformation { get; set; }

        public IDataContainer Data { get; set; }

        public StringSafeDictionary<EditingFormControl> FieldEditingControls { get; } = new StringSafeDictionary<EditingFormControl>();

        /// <summary>
        /// Keeps the data and builds the layout of the form for it.
        /// </summary>
        public virtual void LoadData(IDataContainer data)
        {
            Data = data;
            formPanel.Controls.Clear();
            FieldEditingControls.Clear();
            LoadDefaultLayout();
        }

        protected virtual void LoadDefaultLayout()
        {
            new Layout(formPanel, this).LoadLayout();
        }

        /// <summary>
        /// Returns true where the value of each editing control converts to its field's data type.
        /// </summary>
        public bool ValidateData()
        {
            object value;
            return FieldEditingControls.Values.All(x => ValidationHelper.TryConvert(x.Value, mTypes[x.FieldInfo.DataType], out value));
        }

        /// <summary>
        /// Validates the form, writes the values of its controls to the data and saves the contact or account.
        /// </summary>
        public bool SaveData(string redirectUrlAfterSave)
        {
            if (!ValidateData())
            {
                return false;
            }

            foreach (var control in FieldEditingControls.Values)
            {
                SaveControlValue(control.FieldInfo.Name, control.NestedControl);
            }

            if (Data is ContactInfo)
            {
                ContactInfoProvider.SetContactInfo((ContactInfo)Data);
            }
            else if (Data is AccountInfo)
            {
                AccountInfoProvider.SetAccountInfo((AccountInfo)Data);
            }

            return true;
        }

        protected virtual void SaveControlValue(string columnName, FormEngineUserControl userControl)
        {
            object value;
            ValidationHelper.TryConvert(userControl.Value, mTypes[FormInformation.GetFormField(columnName).DataType], out value);
            SetDataValue(columnName, value);
        }

        protected void SetDataValue(string columnName, object value)
        {
            Data.SetValue(columnName, value);
        }

        private static readonly Dictionary<FormFieldDataTypeEnum, Type> mTypes = new Dictionary<FormFieldDataTypeEnum, Type>
        {
            { FormFieldDataTypeEnum.Text, typeof(string) },
            { FormFieldDataTypeEnum.LongText, typeof(string) },
            { FormFieldDataTypeEnum.Integer, typeof(int) },
            { FormFieldDataTypeEnum.LongInteger, typeof(long) },
            { FormFieldDataTypeEnum.Decimal, typeof(decimal) },
            { FormFieldDataTypeEnum.DateTime, typeof(DateTime) },
            { FormFieldDataTypeEnum.Boolean, typeof(bool) }
        };
    }
}

namespace CMS.ExtendedControls
{
    public class LocalizedButton : Button
    {
        public string ResourceString { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Text = ResHelper.GetString(ResourceString);
        }
    }

    public class LocalizedLiteral : Literal
    {
        public string ResourceString { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Text = ResHelper.GetString(ResourceString);
        }
    }

    public static class ControlExtensions
    {
        /// <summary>
        /// Finds the child control of the given type and ID at any depth, or null.
        /// </summary>
        public static Control GetChildControl(this Control control, Type type, string id)
        {
            foreach (Control child in control.Controls)
            {
                var found = type.IsInstanceOfType(child) && child.ID == id ? child : GetChildControl(child, type, id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
