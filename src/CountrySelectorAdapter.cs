using System;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

using CMS.ExtendedControls;
using CMS.FormControls;

namespace CMS.DataCom
{
    /// <summary>
    /// Adapter class for interacting with the <see cref="FormEngineUserControl"/> instance of a country or state
    /// selector.
    /// </summary>
    internal sealed class CountrySelectorAdapter
    {
        #region "Private Fields"

        private readonly FormEngineUserControl mControl;
        private readonly PropertyInfo mCountryNameProperty;
        private readonly PropertyInfo mStateNameProperty;
        private readonly MethodInfo mReloadMethod;
        private readonly Control mStatesPlaceholder;
        private readonly FormEngineUserControl mStateSelector; 
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="CountrySelectorAdapter"/> class.
        /// <param name="control">The wrapped country or state selector.</param>
        /// </summary> 

        public CountrySelectorAdapter(Control control)
        {
            mControl = control as FormEngineUserControl;
            var controlType = control.GetType();
            mCountryNameProperty = controlType.GetProperty("CountryName");
            mStateNameProperty = controlType.GetProperty("StateName");
            mReloadMethod = controlType.GetMethod("ReloadData", new[] { typeof(bool) });
            mStatesPlaceholder = control.GetChildControl(typeof(PlaceHolder), "plcStates");
            mStateSelector = control.GetChildControl(typeof(FormEngineUserControl), "uniSelectorState") as FormEngineUserControl;
        } 
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets or sets the name of the selected country. Must be a valid value from the 'CMS_Country' table.
        /// </summary>
        /// <value>Selected country name</value>
        public string CountryName
        {
            get
            {
                return mCountryNameProperty.GetValue(mControl, null) as string;
            }
            set
            {
                mCountryNameProperty.SetValue(mControl, value, null);
            }
        }

        /// <summary>
        /// Gets or sets the name of the selected state. Must be a valid value from the 'CMS_State' table.
        /// </summary>
        /// <value>Selected state name</value>
        public string StateName
        {
            get
            {
                return mStateNameProperty.GetValue(mControl, null) as string;
            }
            set
            {
                // Setting the property causes a refresh of the state selector control, so the order of operations is crucial
                mStateNameProperty.SetValue(mControl, value, null);
                // Show state selector only if the given state value is not empty
                if (!String.IsNullOrEmpty(value))
                {
                    mStatesPlaceholder.Visible = true;
                    mStateSelector.StopProcessing = false;
                }
                else
                {
                    mStatesPlaceholder.Visible = false;
                    mStateSelector.StopProcessing = true;
                }
            }
        } 

        /// <summary>
        /// Gets or sets the country and state value using the format {country};{state}.
        /// </summary>
        /// <value>Country and state value</value>
        public string Value
        {
            get
            {
                if (string.IsNullOrEmpty(CountryName))
                {
                    // State value is nondiscriminant if no country is selected
                    return String.Empty;
                }

                return String.Format("{0};{1}", CountryName, StateName);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    CountryName = String.Empty;
                    StateName = String.Empty;
                }
                else
                {
                    var fragments = value.Split(';');
                    CountryName = fragments[0];
                    StateName = fragments[1];
                }
            }
        } 
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Forces the reloading of the state selector's data.
        /// </summary>
        public void Reload()
        {
            mReloadMethod.Invoke(mControl, new object[] { true });
        } 

        #endregion
    }
}
