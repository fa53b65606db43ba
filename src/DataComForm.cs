using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;

using CMS.FormControls;
using CMS.OnlineMarketing;
using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.ExtendedControls;
using CMS.CMSHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a DataCom form control.
    /// </summary>
    public class DataComForm : BasicForm, ICallbackEventHandler
    {
        #region "Variables"

        /// <summary>
        /// Keyed by CMS field name; filled by DataComFormLayout.CreateFormItem while the layout
        /// loads.
        /// </summary>
        private Dictionary<string, DataComFormItem> mItems = new Dictionary<string,DataComFormItem>();


        private EntityInfo mEntityInfo;
        private EntityMapping mEntityMapping;
        private IEntityAttributeMapperFactory mEntityAttributeMapperFactory;
        private object mEntity = null;
        private bool mMergeHint = false;
        private string[] mMergeHintAttributes;
        private bool mBuyContactEnabled;
        private IEntityAttributeFormatter mFormatter;
        
        #endregion
        

        #region "Public properties"

        /// <summary>
        /// Gets form item used to map specific value.
        /// </summary>
        /// <remarks>
        /// Dictionary is indexed by CMS attribute name.
        /// </remarks>
        public Dictionary<string, DataComFormItem> Items
        {
            get
            {
                return mItems;
            }
        }


        /// <summary>
        /// Gets or sets <see cref="EntityInfo" /> used by form items.
        /// </summary>
        public EntityInfo EntityInfo
        {
            get
            {
                return mEntityInfo;
            }
            set
            {
                mEntityInfo = value;
            }
        }


        /// <summary>
        /// Gets or sets <see cref="EntityMapping" /> used by form items.
        /// </summary>
        public EntityMapping EntityMapping
        {
            get
            {
                return mEntityMapping;
            }
            set
            {
                mEntityMapping = value;
            }
        }


        /// <summary>
        /// Gets or sets <see cref="IEntityAttributeMapperFactory" /> used by form items to retrieve attribute mappers.
        /// </summary>
        public IEntityAttributeMapperFactory EntityAttributeMapperFactory
        {
            get
            {
                return mEntityAttributeMapperFactory;
            }
            set
            {
                mEntityAttributeMapperFactory = value;
            }
        }


        /// <summary>
        /// Gets or sets DataCom entity (e.g. <see cref="CMS.DataCom.Contact" />) with values to show.
        /// </summary>
        public object Entity
        {
            get
            {
                return mEntity;
            }
            set
            {
                mEntity = value;
            }
        }


        /// <summary>
        /// Gets or sets whether double telephone number hint should be shown.
        /// </summary>
        public bool MergeHint
        {
            get
            {
                return mMergeHint;
            }
            set
            {
                mMergeHint = value;
            }
        }


        /// <summary>
        /// Gets or sets list of email and telephone attributes which may hold more than one number.
        /// </summary>
        public string[] MergeHintAttributes
        {
            get
            {
                return mMergeHintAttributes;
            }
            set
            {
                mMergeHintAttributes = value;
            }
        }
        

        /// <summary>
        /// Gets or sets whether bought status information and button is shown.
        /// </summary>
        public bool BuyContactEnabled
        {
            get
            {
                return mBuyContactEnabled;
            }
            set
            {
                mBuyContactEnabled = value;
            }
        }


        /// <summary>
        /// Gets or sets formatter for CMS attributes.
        /// </summary>
        public IEntityAttributeFormatter EntityAttributeFormatter
        {
            get
            {
                return mFormatter;
            }
            set
            {
                mFormatter = value;
            }
        }


        /// <summary>
        /// Gets unique parameters identifier for <see cref="DataComBuyContactPage" />.
        /// </summary>
        public string ParametersIdentifier
        {
            get
            {
                // Stored in view state so the same identifier survives postbacks and matches what
                // the buy page reads.
                string paramsID = this.ViewState["PID"] as string;
                if (paramsID == null)
                {
                    paramsID = Guid.NewGuid().ToString("N");
                    this.ViewState["PID"] = paramsID;
                }

                return paramsID;
            }
            set
            {
                this.ViewState["PID"] = value;
            }
        }

        #endregion


        #region "Public methods"
        
        /// <summary>
        /// Restores original form state and sets form values from specified container.
        /// </summary>
        public void Restore(IDataContainer data)
        {
            // LoadData ignores new data once Data is set, so the form is loaded again through the
            // base, with its items built anew.
            mItems.Clear();
            base.LoadData(data);
        }


        /// <summary>
        /// Temporarily sets form value, saves data to CMS.
        /// </summary>
        public bool Store()
        {
            // Directory values chosen by checkbox are put into the controls just for the save, and
            // the user's values are put back even if saving throws.
            var oldValues = MergeFormState();

            try
            {
                return base.SaveData(null);
            }
            finally
            {
                RestoreFormState(oldValues);
            }
        }


        /// <summary>
        /// Validates the data using the form definition. Returns true if there are no validation errors.
        /// </summary>
        public bool Validate()
        {
            // Validation runs on the merged values so the chosen directory values are the ones
            // checked.
            var oldValues = MergeFormState();

            try
            {
                return ValidateData();
            }
            finally
            {
                RestoreFormState(oldValues);
            }
        }
        
        /// <summary>
        /// Temporarily sets form values. Data can be restored using <see cref="Restore" /> method.
        /// </summary>
        public void Merge()
        {
            // Unlike Store and Validate, the merged values stay in the controls; the replaced
            // values are not kept.
            MergeFormState();
        }
        

        #endregion


        #region "Form Control methods"

        
        /// <summary>
        /// OnPreRender override - set the command arguments.
        /// </summary>
        /// <param name="e">The event args</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            
            // Items are initialized in PreRender so they see the entity and editing controls as
            // they stand after postback handling.
            foreach (var item in mItems.Values)
            {
                item.Initialize(mEntity, FieldEditingControls, mMergeHint, mMergeHintAttributes);
            }

            if (FormInformation != null)
            {
                foreach (var field in FormInformation.GetFields(true, false))
                {
                    // Country selectors are reloaded after base PreRender so they show the country
                    // and state assigned during layout or merging.
                    if (field.Settings.ContainsKey("DataCom.StateField"))
                    {
                        var countryFieldControl = FieldEditingControls[field.Name];
                        var countrySelector = new CountrySelectorAdapter(countryFieldControl.NestedControl);
                        countrySelector.Reload();
                    }
                }
            }
        }


        /// <summary>
        /// Loads data from container object to the form.
        /// </summary>
        /// <param name="data">Container with loaded data from DB</param>
        public override void LoadData(IDataContainer data)
        {
            // Loads only once; later calls keep the current data so merged values are not
            // overwritten.
            if (Data == null)
            {
                base.LoadData(data);
            }
        }


        /// <summary>
        /// Loads DataCom layout.
        /// </summary>
        protected override void LoadDefaultLayout()
        {
            DataComFormLayout layout = new DataComFormLayout(formPanel, this);
            layout.LoadLayout();
        }


        /// <summary>
        /// Saves the value of the specified form control to the Data container
        /// </summary>
        /// <param name="columnName">Name of column which value will be saved</param>
        /// <param name="userControl">Form control user control</param>
        protected override void SaveControlValue(string columnName, FormEngineUserControl userControl)
        {
            FormFieldInfo field = FormInformation.GetFormField(columnName);
            // Fields without the state setting save normally; a country field writes both the
            // country ID and the paired state ID.
            if (!field.Settings.ContainsKey("DataCom.StateField"))
            {
                base.SaveControlValue(columnName, userControl);

                return;
            }

            CountrySelectorAdapter countrySelector = new CountrySelectorAdapter(userControl);

            // The state column is found by name, e.g. "ContactCountryID" gives "ContactStateID";
            // this relies on the naming convention.
            string stateColumn = columnName.Replace("Country", "State");
            var countryInfo = CountryInfoProvider.GetCountryInfo(countrySelector.CountryName);
            var stateInfo = StateInfoProvider.GetStateInfo(countrySelector.StateName);
            
            // Unknown names store null, clearing the column rather than keeping an old ID.
            SetDataValue(columnName, countryInfo != null ? countryInfo.CountryID : (int?)null);
            SetDataValue(stateColumn, stateInfo != null ? stateInfo.StateID : (int?)null);
        }


        #endregion


        #region "Form state management"


        /// <summary>
        /// Apply usage for DataCOMs where user chooses to use DataCOM information.
        /// </summary>
        /// <returns>Dictionary with stored form values.</returns>
        private Dictionary<string, object> MergeFormState()
        {
            var formFieldValues = new Dictionary<string, object>();

            foreach (var item in mItems.Values)
            {
                // Unchecked items keep the user's value and are skipped both here and in
                // RestoreFormState, so the two loops touch the same fields.
                if (!item.CheckboxControl.Checked)
                {
                    continue;
                }

                var control = FieldEditingControls[item.FieldInfo.Name];

                if (control.FieldInfo.Settings.ContainsKey("DataCom.StateField"))
                {
                    var countrySelector = new CountrySelectorAdapter(control.NestedControl);
                    
                    // The old value is recorded before it is overwritten; Add throws if a field
                    // name appears twice.
                    formFieldValues.Add(item.FieldInfo.Name, countrySelector.Value);
                    // Country selectors take the mapper's combined country and state string
                    // instead of a plain value.
                    countrySelector.Value = item.EntityAttributeMapper.GetFormFieldValue(item.FieldInfo, mEntity, mFormatter) as string;
                }
                else
                {
                    formFieldValues.Add(item.FieldInfo.Name, control.Value);
                    control.Value = item.EntityAttributeMapper.GetFormFieldValue(item.FieldInfo, mEntity, mFormatter);
                }
            }

            return formFieldValues;
        }


        /// <summary>
        /// Restores state of the form from dictionary.
        /// </summary>
        /// <param name="formFieldValues">Form states.</param>
        private void RestoreFormState(Dictionary<string, object> formFieldValues)
        {
            foreach (var item in mItems.Values)
            {
                if (!item.CheckboxControl.Checked)
                {
                    continue;
                }

                var control = FieldEditingControls[item.FieldInfo.Name];

                if (control.FieldInfo.Settings.ContainsKey("DataCom.StateField"))
                {
                    var countrySelector = new CountrySelectorAdapter(control.NestedControl);
                    countrySelector.Value = formFieldValues[item.FieldInfo.Name] as string;
                }
                else
                {
                    control.Value = formFieldValues[item.FieldInfo.Name];
                }
            }
        }

        #endregion


        #region "Callback handling"

        string ICallbackEventHandler.GetCallbackResult()
        {
            // Nothing is returned; the client callback only opens the buy dialog, which reads its
            // data by identifier.
            return null;
        }
        

        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
        {
            // Only contacts can be bought; for a company entity nothing is stored.
            Contact contact = Entity as Contact;
            if (contact != null)
            {
                Hashtable parameters = new Hashtable();

                JsonSerializer serializer = new JsonSerializer();
                parameters["Contact"] = serializer.Serialize(contact);
                parameters["SiteID"] = ContactHelper.ObjectSiteID(Data);
                
                // Parameters are stored under ParametersIdentifier, the pid passed in the buy page
                // URL.
                WindowHelper.Add(ParametersIdentifier, parameters);
            }
        }

        #endregion
    }
}
