/*
 * Reshapes a contact FormInfo in place. It removes the fields in mExcludedFieldNames, assigns
 * fixed captions and controls to the known contact fields, and finally pairs integer State fields
 * with their country selectors. Execute runs these steps in that order over formInfo.ItemsList
 * through the protected helpers of FormInfoTransformationBase, and each later step depends on the
 * earlier ones.
 */
using System.Collections.Generic;

using CMS.FormEngine;
using CMS.GlobalHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// A contact form info transformation class.
    /// </summary>
    public sealed class ContactFormInfoTransformation : FormInfoTransformationBase
    {
        /// <summary>
        /// A collection containing the names of form fields to "delete".
        /// </summary>
        private HashSet<string> mExcludedFieldNames = new HashSet<string>()
        {
            "ContactID",
            "ContactCampaign",
            "ContactOwnerUserID",
            "ContactMonitored",
            "ContactMergedWithContactID",
            "ContactIsAnonymous",
            "ContactSiteID",
            "ContactGUID",
            "ContactLastModified",
            "ContactCreated",
            "ContactMergedWhen",
            "ContactGlobalContactID",
            "ContactBounces",
            "ContactLastLogon"
        };
        
        /// <summary>
        /// Performs a transformation on the given <see cref="FormInfo"/> object.
        /// </summary>
        /// <param name="formInfo">The form info to be transformed</param>
        public override void Execute(FormInfo formInfo)
        {
            // Drops excluded fields before anything else. A category survives only when a kept
            // field follows it, and it is written once, just before the first such field.
            TransformFormInfo(formInfo, mExcludedFieldNames);

            foreach (IFormItem item in formInfo.ItemsList)
            {
                FormFieldInfo fieldInfo = item as FormFieldInfo;
                if (fieldInfo != null)
                {
                    // Matching is case-sensitive, and fields with no case keep their existing
                    // caption and settings. Every helper first clears the field's Settings and
                    // then writes the control name, so any earlier settings on a matched field are
                    // discarded.
                    switch (fieldInfo.Name)
                    {
                        case "ContactFirstName":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.firstname$}", "textboxcontrol");
                            break;
                        case "ContactMiddleName":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.middlename$}", "textboxcontrol");
                            break;
                        case "ContactLastName":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.lastname$}", "textboxcontrol");
                            break;
                        case "ContactSalutation":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.salutation$}", "textboxcontrol");
                            break;
                        case "ContactTitleBefore":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.titlebefore$}", "textboxcontrol");
                            break;
                        case "ContactTitleAfter":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.titleafter$}", "textboxcontrol");
                            break;
                        case "ContactJobTitle":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.jobtitle$}", "textboxcontrol");
                            break;
                        case "ContactAddress1":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.address1$}", "textboxcontrol");
                            break;
                        case "ContactAddress2":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.address2$}", "textboxcontrol");
                            break;
                        case "ContactCity":
                            UpdateSystemFormField(fieldInfo, "{$general.city$}", "textboxcontrol");
                            break;
                        case "ContactZIP":
                            UpdateSystemFormField(fieldInfo, "{$general.zip$}", "textboxcontrol");
                            break;
                        case "ContactCountryID":
                            // The country field becomes a countryselector with ReturnType "1",
                            // which IsDependentStateField requires before it pairs a State field
                            // with this field. The field must also be an integer custom user
                            // control.
                            UpdateCountrySystemFormField(fieldInfo, "{$general.country$}", "1");
                            break;
                        case "ContactMobilePhone":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.mobilephone$}", "textboxcontrol");
                            break;
                        case "ContactHomePhone":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.homephone$}", "textboxcontrol");
                            break;
                        case "ContactBusinessPhone":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.businessphone$}", "textboxcontrol");
                            break;
                        case "ContactEmail":
                            UpdateSystemFormField(fieldInfo, "{$general.email$}", "textboxcontrol");
                            break;
                        case "ContactWebSite":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.website$}", "textboxcontrol");
                            break;
                        case "ContactBirthday":
                            // The birthday field gets a calendar control and gender gets a gender
                            // selector, while the other simple fields use a text box.
                            UpdateSystemFormField(fieldInfo, "{$om.contact.birthday$}", "calendarcontrol");
                            break;
                        case "ContactGender":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.gender$}", "genderselector");
                            break;
                        case "ContactStatusID":
                            // After the settings are cleared, this also sets AllowAllItem and
                            // DisplaySiteOrGlobal to False besides the control name.
                            UpdateStatusSelectorSystemFormField(fieldInfo, "{$om.contactstatus$}", "contactstatusselector");
                            break;
                        case "ContactNotes":
                            // Notes get an HTML area with a Basic toolbar and a width of 450,
                            // among the other settings written by UpdateHtmlSystemFormField.
                            UpdateHtmlSystemFormField(fieldInfo, "{$om.contact.notes$}");
                            break;
                        case "ContactCompanyName":
                            UpdateSystemFormField(fieldInfo, "{$om.contact.companyname$}", "textboxcontrol");
                            break;
                    }
                }
            }

			// Must run after the switch, since it reads the country field's controlname and
			// ReturnType set there, and a later UpdateSystemFormField would clear the pairing it
			// stores. For example, an integer ContactStateID is paired with ContactCountryID: the
			// country field's settings receive the state field and its name, and the state field
			// is hidden.
			SetupCountrySelectors(formInfo);
        }
    }
}
