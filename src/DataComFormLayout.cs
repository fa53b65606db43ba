/*
 * Builds the editing table for a DataComForm. A header row shows the DataCom entity's last
 * modification date and, for a contact, its owned status or a buy button; then each visible field
 * gets a row with label, editor, DataCom cell and error cell. For each field whose mapping yields
 * an attribute mapper, a DataComFormItem is registered in the form's Items, keyed by field name;
 * DataComForm later initializes these at pre-render and merges values for the checked ones. The
 * buy button runs an ASP.NET client callback: the form's RaiseCallbackEvent stores the serialized
 * contact under ParametersIdentifier, and the registered script then opens a dialog whose URL
 * carries that same identifier.
 */
using System;
using System.Linq;
using System.Text;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CMS.FormControls;
using CMS.GlobalHelper;
using CMS.FormEngine;
using CMS.ExtendedControls;
using CMS.SiteProvider;
using CMS.CMSHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a form layout which adds DataCom textboxes and info about bought status.
    /// </summary>
    public class DataComFormLayout : Layout
    {
        /// <summary>
        /// The same form passed to the base constructor, kept as DataComForm so its Entity,
        /// EntityMapping, mapper factory, formatter and Items are reachable.
        /// </summary>
        private DataComForm mDataComForm;

        #region "Constructors"

        /// <summary>
        /// Creates new instance of <see cref="DataComFormLayout" /> class.
        /// </summary>
        /// <param name="panel">Panel containing the controls.</param>
        /// <param name="form"><see cref="DataComForm" /> instance.</param>
        public DataComFormLayout(Panel panel, DataComForm form)
            : base(panel, form)
        {
            mDataComForm = form;
        }

        #endregion

        #region "General methods"


        /// <summary>
        /// Loads the layout by creating all form controls according to the form definition.
        /// </summary>
        public override void LoadLayout()
        {
            // Add table beginning
            AddControlToPanel(new LiteralControl("<table class='EditingFormTable'><tbody><tr><td class='EditingFormLabelCell'></td><td class='EditingFormValueCell' style='vertical-align:top'><h2>"));
            // LiteralControl writes its text raw, so the resource text is HTML-encoded first.
            AddControlToPanel(new LiteralControl(HTMLHelper.HTMLEncode(ResHelper.GetString("datacom.youhave"))));
            AddControlToPanel(new LiteralControl("</h2></td><td class='EditingFormDataComCell' style='vertical-align:top'>"));
            
            // Without an entity the header cell stays empty, and CreateFormItem adds no items, so
            // the form shows no DataCom checkboxes.
            if (mDataComForm.Entity != null)
            {
                // DataCom information
                AddControlToPanel(new LiteralControl(string.Format("<h2>{0}</h2>", HTMLHelper.HTMLEncode(ResHelper.GetString("datacom.datacomhas")))));

                // The entity type is chosen at run time: a Contact gets date and owned/buy info, a
                // Company only the date, and any other type only the heading.
                Contact contact = mDataComForm.Entity as Contact;
                if (contact != null)
                {
                    AddControlToPanel(new LiteralControl("<p>"));

                    if (contact.LastModificationDateTime != null)
                    {
                        AddControlToPanel(CreateLastModifiedLiteral(contact.LastModificationDateTime.Value));
                        AddControlToPanel(new LiteralControl("<br /><br />"));
                    }

                    // Owned is nullable; null counts as not owned, so the buy button can still
                    // appear.
                    if (contact.Owned != null && contact.Owned.Value)
                    {
                        LocalizedLiteral owned = new LocalizedLiteral()
                        {
                            EnableViewState = false,
                            ResourceString = "datacom.contactowned"
                        };

                        AddControlToPanel(owned);
                    }
                    else
                    {
                        if (mDataComForm.BuyContactEnabled)
                        {
                            // The button is added to the panel before InitializeBuyContactButton,
                            // which reads the contact from Entity again rather than taking it as
                            // an argument.
                            LocalizedButton buyContact = CreateBuyContactButton(contact);
                            AddControlToPanel(buyContact);
                            InitializeBuyContactButton(buyContact);
                        }
                    }
                    

                    AddControlToPanel(new LiteralControl("</p>"));
                }
                else
                {
                    Company company = mDataComForm.Entity as Company;
                    if (company != null)
                    {
                        // The paragraph is emitted only when a date exists, so a company without
                        // one adds no empty paragraph.
                        if (company.LastModificationDateTime != null)
                        {
                            AddControlToPanel(new LiteralControl("<p>"));

                            if (company.LastModificationDateTime != null)
                            {
                                AddControlToPanel(CreateLastModifiedLiteral(company.LastModificationDateTime.Value));
                            }

                            AddControlToPanel(new LiteralControl("</p>"));
                        }
                    }
                }
            }

            // Move to the next column
            AddControlToPanel(new LiteralControl("</td><td class='EditingFormErrorCell'></td></tr>"));

            // Add form components
             foreach (FormFieldInfo field in mDataComForm.FormInformation.GetFields(true, false))
            {
                AddControlToPanel(new LiteralControl("<tr><td class='EditingFormLabelCell'>"), field);
                CreateFieldLabel(field);

                AddControlToPanel(new LiteralControl("</td><td class='EditingFormValueCell'>"), field);
                CreateEditingFormControl(field);

                AddControlToPanel(new LiteralControl("</td><td class='EditingFormDataComCell'>"), field);
                // Fills the DataCom cell only when the field maps to an entity attribute with a
                // mapper; otherwise the cell stays empty.
                CreateFormItem(field);

                AddControlToPanel(new LiteralControl("</td><td class='EditingFormErrorCell'>"), field);
                CreateErrorLabel(field);

                AddControlToPanel(new LiteralControl("</td></tr>"), field);

                // Runs after CreateEditingFormControl, because it reads the field's editing
                // control from FieldEditingControls.
                if (field.Settings.ContainsKey("DataCom.StateField"))
                {
                    var control = mDataComForm.FieldEditingControls[field.Name];
                    InitializeCountrySelector(control.NestedControl, field);
                }
            }

            // Add ending table
            AddControlToPanel(new LiteralControl("</tbody></table>"));
        }


        /// <summary>
        /// Creates button used to buy contact.
        /// </summary>
        /// <param name="contact">Contact to buy.</param>
        /// <returns>Button control.</returns>
        protected LocalizedButton CreateBuyContactButton(Contact contact)
        {
            LocalizedButton buyContact = new LocalizedButton()
            {
                EnableViewState = false,
                ResourceString = "datacom.buycontact",
                CssClass = "LongButton"
            };

            return buyContact;
        }


        /// <summary>
        /// Initializes specified button to buy contact.
        /// </summary>
        /// <param name="button">Button control.</param>
        protected void InitializeBuyContactButton(LocalizedButton button)
        {
            Contact contact = mDataComForm.Entity as Contact;

            // Name parts are URL-encoded; ContactId and the current site ID (from CMSContext, not
            // from the contact) are appended as they are.
            string url = URLHelper.ResolveUrl("~/CMSModules/ContactManagement/Pages/Tools/DataCom/BuyContact.aspx?"
                + "ContactFirstName=" + HttpUtility.UrlEncode(contact.FirstName)
                + "&ContactLastName=" + HttpUtility.UrlEncode(contact.LastName)
                + "&ContactCompany=" + HttpUtility.UrlEncode(contact.CompanyName)
                + "&ContactID=" + contact.ContactId
                + "&SiteID=" + CMSContext.CurrentSiteID);

            // pid must match the identifier under which RaiseCallbackEvent stores the serialized
            // contact and site ID, so the dialog page can find them.
            string urlWithHash = string.Format("{0}&pid={1}",
                url,
                mDataComForm.ParametersIdentifier);

            // The hash is computed over the URL including pid and then appended as the hash
            // parameter. The doubled braces are literal braces for string.Format. The function is
            // the callback's result handler; it ignores arg, which GetCallbackResult always
            // returns as null.
            string callback = string.Format("function DataCom_BuyContact (arg, context) {{ modalDialog('{0}', 'BuyContact', '500', '400', null); return false; }}",
                URLHelper.AddParameterToUrl(urlWithHash, "hash", QueryHelper.GetHash(urlWithHash)));

            // Registered under a fixed key for the form type, so a second registration with the
            // same key is not added again.
            ScriptHelper.RegisterClientScriptBlock(mDataComForm, mDataComForm.GetType(), "DataCom_BuyContact", callback, true);

            // The callback reference sends a null argument to the form's RaiseCallbackEvent and
            // calls DataCom_BuyContact when it returns; the trailing return false stops the button
            // from posting back.
            button.OnClientClick = string.Format("{0}; return false;",
                mDataComForm.Page.ClientScript.GetCallbackEventReference(mDataComForm, null, "DataCom_BuyContact", null));
        }


        /// <summary>
        /// Creates literal control containing message about last modification date.
        /// </summary>
        /// <param name="value">Last modification date.</param>
        /// <returns>CMS <see cref="Literal" />.</returns>
        protected Literal CreateLastModifiedLiteral(DateTime value)
        {
            // EntityAttributeFormatter must be set on the form before the layout loads, because
            // the date is formatted through it.
            string formattedDate = mDataComForm.EntityAttributeFormatter.Format(value);
            Literal lastModified = new Literal()
            {
                Text = HTMLHelper.HTMLEncode(ResHelper.Format("datacom.lastmodified", formattedDate)),
                EnableViewState = false
            };

            return lastModified;
        }


        /// <summary>
        /// Initializes country selector adapter.
        /// </summary>
        private void InitializeCountrySelector(Control innerControl, FormFieldInfo field)
        {
            // The state column name comes from replacing every "Country" in the field name with
            // "State", e.g. ContactCountryID becomes ContactStateID; SaveControlValue in
            // DataComForm uses the same rule.
            string stateColumn = field.Name.Replace("Country", "State");

            CountrySelectorAdapter countrySelector = new CountrySelectorAdapter(innerControl);
            // Stored values are IDs; a missing or non-integer value becomes 0 via GetInteger, and
            // if no country or state is found, the selector name is set to an empty string.
            CountryInfo country = CountryInfoProvider.GetCountryInfo(ValidationHelper.GetInteger(mDataComForm.Data.GetValue(field.Name), 0));
            StateInfo state = StateInfoProvider.GetStateInfo(ValidationHelper.GetInteger(mDataComForm.Data.GetValue(stateColumn), 0));

            countrySelector.CountryName = country != null ? country.CountryName : string.Empty;
            countrySelector.StateName = state != null ? state.StateName : string.Empty;
        }


        /// <summary>
        /// Creates form item to map field into.
        /// </summary>
        private void CreateFormItem(FormFieldInfo fieldInfo)
        {
            if (mDataComForm.Entity != null)
            {
                // The mapping is looked up by CMS field name; if the mapping item, the entity
                // attribute or its mapper is missing, the field simply gets no DataCom item.
                EntityMappingItem mappingItem = mDataComForm.EntityMapping.GetItem(fieldInfo.Name);
                if (mappingItem != null)
                {
                    EntityAttributeInfo attributeInfo = mDataComForm.EntityInfo.GetAttributeInfo(mappingItem.EntityAttributeName);
                    if (attributeInfo != null)
                    {
                        EntityAttributeMapperBase attributeMapper = mDataComForm.EntityAttributeMapperFactory.CreateEntityAttributeMapper(attributeInfo.Name, mDataComForm.EntityInfo);
                        if (attributeMapper != null)
                        {
                            DataComFormItem item = new DataComFormItem()
                            {
                                FieldInfo = fieldInfo,
                                EntityAttributeInfo = attributeInfo,
                                EntityAttributeMapper = attributeMapper,
                                CheckboxControl = CreateDataComCheckbox(fieldInfo),
                                LabelControl = CreateDataComLabel(fieldInfo),
                                EntityAttributeFormatter = mDataComForm.EntityAttributeFormatter
                            };

                            // Items is keyed by field name and Add rejects duplicates, so the
                            // layout must not run twice over the same Items; DataComForm.Restore
                            // clears Items before loading again.
                            mDataComForm.Items.Add(fieldInfo.Name, item);

                            // The checkbox and label are added straight to FormPanel's Controls,
                            // inside the DataCom cell opened just before this call.
                            FormPanel.Controls.Add(item.CheckboxControl);
                            FormPanel.Controls.Add(item.LabelControl);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Creates checkbox used to indicate that specific value should be used from <see cref="DataComForm.Entity" />.
        /// </summary>
        /// <param name="fieldInfo">Field dlegating the value.</param>
        /// <returns>A checkbox.</returns>
        private CheckBox CreateDataComCheckbox(FormFieldInfo fieldInfo)
        {
            // The "_dcc" suffix on the field name gives each field its own checkbox ID; with view
            // state off, the checked state comes only from posted form data.
            CheckBox checkbox = new CheckBox()
            {
                ID = fieldInfo.Name + "_dcc",
                EnableViewState = false
            };
            
            // Add some space between DataCom information fields
            checkbox.Style.Add("margin", "2px");
            
            return checkbox;
        }


        /// <summary>
        /// Creates label used to display information about value delegated from <see cref="DataComForm.Entity" />.
        /// </summary>
        /// <param name="fieldInfo">Field dlegating the value.</param>
        /// <returns>A label.</returns>
        private Label CreateDataComLabel(FormFieldInfo fieldInfo)
        {
            // The "_dcl" suffix on the field name gives each field's label its own ID, separate
            // from its checkbox.
            Label label = new Label()
            {
                ID = fieldInfo.Name + "_dcl",
                EnableViewState = false
            };

            return label;
        }

        #endregion
    }
}
