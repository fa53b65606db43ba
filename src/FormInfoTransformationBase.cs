using System;
using System.Collections.Generic;
using System.Linq;

using CMS.FormEngine;
using CMS.GlobalHelper;
using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// A form info transformation base class.
    /// </summary>
    public abstract class FormInfoTransformationBase
    {
        /// <summary>
        /// Performs a transformation on the given <see cref="FormInfo"/> object.
        /// </summary>
        /// <param name="formInfo">The form info to be transformed</param>
        public abstract void Execute(FormInfo formInfo);
        
        #region Protected methods
        
        /// <summary>
        /// Updates the given form field info object to be a system field.
        /// </summary>
        /// <param name="formField">The form field</param>
        /// <param name="caption">The form field caption</param>
        /// <param name="controlName">The control name</param>
        protected void UpdateSystemFormField(FormFieldInfo formField, string caption, string controlName)
        {
            formField.Caption = caption;
            // All earlier settings are dropped so only the control chosen here, plus what callers
            // add after, stays in force.
            formField.Settings.Clear();
            formField.Settings["controlname"] = controlName;
        }
        
        /// <summary>
        /// Updates the given form field info object to be a system field.
        /// </summary>
        /// <param name="formField">The form field</param>
        /// <param name="caption">The form field caption</param>
        /// <param name="returnType">The return type</param>
        protected void UpdateCountrySystemFormField(FormFieldInfo formField, string caption, string returnType)
        {
            UpdateSystemFormField(formField, caption, "countryselector");
            // Set after UpdateSystemFormField, because that call clears all settings.
            formField.Settings["ReturnType"] = returnType;
        }
        
        /// <summary>
        /// Updates the given form field info object to be a system field.
        /// </summary>
        /// <param name="formField">The form field</param>
        /// <param name="caption">The form field caption</param>
        protected void UpdateHtmlSystemFormField(FormFieldInfo formField, string caption)
        {
            UpdateSystemFormField(formField, caption, "htmlareacontrol");
            // These settings must follow the base call, which clears settings first.
            formField.Settings["Dialogs_Content_Hide"] = "False";
            formField.Settings["Autoresize_Hashtable"] = "True";
            formField.Settings["ToolbarSet"] = "Basic";
            formField.Settings["MediaDialogConfiguration"] = "True";
            formField.Settings["Width"] = "450";
        }
        
        /// <summary>
        /// Updates the given form field info object to be a system field.
        /// </summary>
        /// <param name="formField">The form field</param>
        /// <param name="caption">The form field caption</param>
        protected void UpdateStatusSelectorSystemFormField(FormFieldInfo formField, string caption, string controlName)
        {
            UpdateSystemFormField(formField, caption, controlName);
            // Added after the clear in UpdateSystemFormField, for the same reason.
            formField.Settings["AllowAllItem"] = "False";
            formField.Settings["DisplaySiteOrGlobal"] = "False";
        }

        /// <summary>
        /// Applies transformation to the specified form info object.
        /// </summary>
        /// <param name="formInfo">The form info object to transform.</param>
        /// <param name="excludedFieldNames">A collection containing the names of form fields to "delete".</param>
        protected void TransformFormInfo(FormInfo formInfo, HashSet<string> excludedFieldNames)
        {
            // Builds a new list and swaps it in afterwards, since the original list cannot be
            // changed while it is enumerated.
            var newItemsList = new List<IFormItem>(formInfo.ItemsList.Count);
            
            IFormItem currentFormCategoryInfo = null;
            
            foreach (IFormItem item in formInfo.ItemsList)
            {
                if (item is FormCategoryInfo)
                {
                    // A category is held back and emitted only in front of its first kept field,
                    // so categories whose fields are all excluded vanish.
                    currentFormCategoryInfo = item;
                }
                else if (item is FormFieldInfo)
                {
                    FormFieldInfo fieldInfo = item as FormFieldInfo;
                    if (!excludedFieldNames.Contains(fieldInfo.Name))
                    {
                        if (currentFormCategoryInfo != null)
                        {
                            newItemsList.Add(currentFormCategoryInfo);
                            // Cleared so the category is emitted once, not before each of its
                            // fields.
                            currentFormCategoryInfo = null;
                        }
                        newItemsList.Add(fieldInfo);
                    }
                }
            }
            
            // Replace items list with the new list
            formInfo.ItemsList.Clear();
            // Items that are neither categories nor fields are not copied, so they are dropped
            // too.
            formInfo.ItemsList.AddRange(newItemsList);
        }

        /// <summary>
        /// Sets up combined country- and state selectors.
        /// </summary>
        /// <param name="formInfo">The form info object to transform.</param>
        protected void SetupCountrySelectors(FormInfo formInfo)
        {
            foreach (IFormItem item in formInfo.ItemsList)
            {
                FormFieldInfo fieldInfo = item as FormFieldInfo;
                if (fieldInfo != null && IsDependentStateField(fieldInfo, formInfo))
                {
                    // The country field name comes from swapping "State" for "Country", e.g.
                    // "ContactStateID" becomes "ContactCountryID"; every "State" occurrence in the
                    // name is replaced.
                    string countryFieldName = fieldInfo.Name.Replace("State", "Country");
                    FormFieldInfo countryFieldInfo = formInfo.GetFormField(countryFieldName);
                    // The country selector is given the state field object and its name, and the
                    // state field is hidden so that only the combined selector is shown.
                    countryFieldInfo.Settings["DataCom.StateField"] = fieldInfo;
                    countryFieldInfo.Settings["DataCom.StateFieldName"] = fieldInfo.Name;
                    fieldInfo.Visible = false;
                }
            }
        }

        /// <summary>
        /// Determines whether the specified form field info object's control should be combined with a country selector.
        /// </summary>
        /// <param name="fieldInfo">The form field info object to be tested.</param>
        protected bool IsDependentStateField(FormFieldInfo fieldInfo, FormInfo formInfo)
        {
            // A state field qualifies only when it is an integer field and has a matching integer
            // country field that uses the country selector with return type 1.
            if (fieldInfo.DataType == FormFieldDataTypeEnum.Integer && fieldInfo.Name.Contains("State"))
            {
                string countryFieldName = fieldInfo.Name.Replace("State", "Country");
                FormFieldInfo countryFieldInfo = formInfo.GetFormField(countryFieldName);
                if (countryFieldInfo != null && countryFieldInfo.DataType == FormFieldDataTypeEnum.Integer)
                {
                    // A missing or non-numeric ReturnType counts as 0 and so does not qualify.
                    int returnType = ValidationHelper.GetInteger(countryFieldInfo.Settings["ReturnType"], 0);
                    string controlName = countryFieldInfo.Settings["controlname"] as string;
                    if (countryFieldInfo.FieldType == FormFieldControlTypeEnum.CustomUserControl && controlName == "countryselector" && returnType == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
