/*
 * Prepares an account FormInfo in place. It removes the listed system fields, gives each known
 * account field a fixed caption and editing control, and then pairs integer State fields with
 * their country selectors. Execute runs these steps in that order over formInfo.ItemsList, using
 * the protected helpers of FormInfoTransformationBase.
 */
using System.Collections.Generic;

using CMS.FormEngine;
using CMS.GlobalHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// An account form info transformation class.
    /// </summary>
    public sealed class AccountFormInfoTransformation : FormInfoTransformationBase
    {
        /// <summary>
        /// A collection containing the names of form fields to "delete".
        /// </summary>
        private HashSet<string> mExcludedFieldNames = new HashSet<string>()
        {
            "AccountID",
            "AccountPrimaryContactID",
            "AccountSecondaryContactID",
            "AccountOwnerUserID",
            "AccountSubsidiaryOfID",
            "AccountMergedWithAccountID",
            "AccountSiteID",
            "AccountGUID",
            "AccountLastModified",
            "AccountCreated",
            "AccountGlobalAccountID"
        };
        
        /// <summary>
        /// Performs a transformation on the given <see cref="FormInfo"/> object.
        /// </summary>
        /// <param name="formInfo">The form info to be transformed</param>
        public override void Execute(FormInfo formInfo)
        {
            // Runs first, so the switch below only sees surviving fields. A category item is kept
            // only when a non-excluded field follows it before the next category.
            TransformFormInfo(formInfo, mExcludedFieldNames);
            
            foreach (IFormItem item in formInfo.ItemsList)
            {
                FormFieldInfo fieldInfo = item as FormFieldInfo;
                if (fieldInfo != null)
                {
                    // Names match case-sensitively, and fields not listed keep their existing
                    // caption and settings. Each helper clears the field's Settings before writing
                    // the control name, so earlier settings on that field are lost.
                    switch (fieldInfo.Name)
                    {
                        case "AccountName":
                            UpdateSystemFormField(fieldInfo, "{$om.account.name$}", "textboxcontrol");
                            break;
                        case "AccountAddress1":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.address1$}", "textboxcontrol");
                            break;
                        case "AccountAddress2":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.address2$}", "textboxcontrol");
                            break;
                        case "AccountCity":
                            UpdateSystemFormField(fieldInfo, "{$general.city$}", "textboxcontrol");
                            break;
                        case "AccountZIP":
                            UpdateSystemFormField(fieldInfo, "{$general.zip$}", "textboxcontrol");
                            break;
                        case "AccountCountryID":
                            // Return type "1" is one of the conditions IsDependentStateField
                            // checks on a country field before pairing a State field with it.
                            // Integer data types and the custom user control field type are also
                            // required.
                            UpdateCountrySystemFormField(fieldInfo, "{$general.country$}", "1");
                            break;
                        case "AccountWebSite":
                            UpdateSystemFormField(fieldInfo, "{$om.account.url$}", "textboxcontrol");
                            break;
                        case "AccountPhone":
                            UpdateSystemFormField(fieldInfo, "{$general.phone$}", "textboxcontrol");
                            break;
                        case "AccountEmail":
                            UpdateSystemFormField(fieldInfo, "{$general.email$}", "textboxcontrol");
                            break;
                        case "AccountFax":
                            UpdateSystemFormField(fieldInfo, "{$general.fax$}", "textboxcontrol");
                            break;
                        case "AccountStatusID":
                            UpdateStatusSelectorSystemFormField(fieldInfo, "{$om.accountstatus$}", "accountstatusselector");
                            break;
                        case "AccountNotes":
                            UpdateHtmlSystemFormField(fieldInfo, "{$om.contact.notes$}");
                            break;
                    }
                }
            }

            // Must come after the switch, because it reads the controlname and ReturnType set
            // above, and an UpdateSystemFormField call afterwards would clear what it stores. For
            // example, an integer AccountStateID field would be linked to AccountCountryID and
            // hidden.
            SetupCountrySelectors(formInfo);
        }
    }
}
