using System;
using System.Collections.Generic;
using System.Linq;

using CMS.OnlineMarketing;
using CMS.SiteProvider;
using CMS.FormEngine;
using System.Net;
using CMS.SettingsProvider;

using CMS.LicenseProvider;

namespace CMS.DataCom.Automation
{
    /// <summary>
    /// Represents <see href="http://www.datacom.com/HELP/TI/SpecificInfo/IP/Integrating_the_software/Web_services.htm#ws_EnrichContact">Enrich Contact</see> and
    /// <see href="http://www.datacom.com/HELP/TI/SpecificInfo/IP/Integrating_the_software/Web_services.htm#ws_EnrichContactAuto">Automatically Enriched Contact</see> command.
    /// </summary>
    public class UpdateContactCommand
    {
        #region "Properties"

        /// <summary>
        /// Gets or sets whether contact should be bought if contact already exists in the DataCom contacts database and has not yet been bought by the current organisation.
        /// </summary>
        public bool BuyEnabled
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets DataCOM user login credentials.
        /// </summary>
        public NetworkCredential Credential
        {
            get;
            set;
        }

        #endregion
        


        #region "Command method"

        /// <summary>
        /// Updates specified contact with external one <see href="http://www.datacom.com/HELP/TI/SpecificInfo/IP/Integrating_the_software/Web_services.htm#ws_EnrichContactAuto">Automatically Enriched Contact</see> API.
        /// </summary>
        /// <param name="contact">Contact to update.</param>
        /// <returns>Command execution result.</returns>
        public UpdateContactCommandResultEnum Execute(ContactInfo contact)
        {
            // Null is rejected up front; all other failures are returned as result codes.
            if (contact == null)
            {
                throw new ArgumentNullException("contact");
            }

            // A contact whose site ID resolves to no site is treated as global, and global
            // contacts are never enriched.
            SiteInfo contactSiteInfo = SiteInfoProvider.GetSiteInfo(contact.ContactSiteID);
            if (contactSiteInfo == null)
            {
                return UpdateContactCommandResultEnum.ContactIsGlobal;
            }

            // Both the module on the contact's site and the DataCom license feature for its domain
            // are required.
            if (!ResourceSiteInfoProvider.IsResourceOnSite("CMS.OnlineMarketing", contactSiteInfo.SiteName) ||
                !LicenseHelper.CheckFeature(contactSiteInfo.DomainName, FeatureEnum.DataCom))
            {
                return UpdateContactCommandResultEnum.FeatureNotAvailable;
            }

            // Mapping is read from the contact's own site settings, not the current site.
            IDataComConfiguration configuration = DataComHelper.GetConfiguration(contactSiteInfo.SiteID);

            DataComClient client = DataComHelper.CreateClient();
            IContactProvider provider = DataComHelper.CreateContactProvider(client, Credential);

            // Null covers both no match and more than one match, hence SingleMatchNotFound.
            Contact externalContact = FindExternalContact(contact, provider);
            if (externalContact == null)
            {
                return UpdateContactCommandResultEnum.SingleMatchNotFound;
            }

            // Buys only when the contact is not yet owned (null Owned counts as not owned), buying
            // is requested, and the provider allows purchases.
            if (!externalContact.Owned.GetValueOrDefault() && BuyEnabled && provider.CanBuyContacts)
            {
                // Buy contact
                try
                {
                    // Fetching with true performs the purchase and replaces the search result with
                    // the full purchased record.
                    externalContact = provider.GetContact(externalContact.ContactId, true);
                }
                catch (DataComException ex)
                {
                    // Only the low-points error becomes a result code; any other service error is
                    // rethrown for the caller to log.
                    Error error = ex.Errors.FirstOrDefault(x => x.ErrorCode == "PURCHASE_LOW_POINTS");
                    if (error != null)
                    {
                        // There are not enough free points
                        return UpdateContactCommandResultEnum.InsufficientCredit;
                    }

                    throw;
                }
            }

            // An empty mapping still reaches SetContactInfo, so the contact is saved with no
            // fields changed.
            EntityMapping mapping = configuration.GetContactMapping();

            // Update contact with external data
            UpdateContact(contact, externalContact, mapping);
            // Saved only after every mapped field is applied, so a mapping that throws midway
            // leaves the stored contact untouched.
            ContactInfoProvider.SetContactInfo(contact);

            return UpdateContactCommandResultEnum.Success;
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Finds the first matching external contact.
        /// Returns null if such contact does not exist.
        /// </summary>
        /// <returns><see cref="Contact" /> or null.</returns>
        private Contact FindExternalContact(ContactInfo contact, IContactProvider provider)
        {
            ContactFinder finder = DataComHelper.CreateContactFinder(provider);
            ContactIdentity identity = DataComHelper.CreateContactIdentity(contact);

            Contact externalContact = finder.Find(identity);
            
            return externalContact;
        }


        /// <summary>
        /// Updates contact with <paramref name="externalContact">DataCom contact</paramref> using specified <paramref name="mapping">contact attribute mapping</paramref>.
        /// </summary>
        /// <param name="contact">CMS contact.</param>
        /// <param name="externalContact">DataCom contact.</param>
        /// <param name="mapping">CMS contact attribute mapping.</param>
        private void UpdateContact(ContactInfo contact, Contact externalContact, EntityMapping mapping)
        {
            IEntityAttributeMapperFactory factory = DataComHelper.GetContactAttributeMapperFactory();
            FormInfo formInfo = DataComHelper.GetContactFormInfo();
            EntityInfo entityInfo = DataComHelper.GetContactEntityInfo();
            IEntityAttributeFormatter formatter = DataComHelper.GetEntityAttributeFormatter();

            foreach (EntityMappingItem item in mapping.Items)
            {
                // Mapping items whose attribute has no mapper or whose field is missing from the
                // form are skipped rather than failing the update.
                EntityAttributeMapperBase attributeMapper = factory.CreateEntityAttributeMapper(item.EntityAttributeName, entityInfo);
                if (attributeMapper == null)
                {
                    continue;
                }

                FormFieldInfo attributeInfo = formInfo.GetFormField(item.FormFieldName);
                if (attributeInfo == null)
                {
                    continue;
                }

                object newValue = attributeMapper.GetFormFieldValue(attributeInfo, externalContact, formatter);
                // The setting marks a country field and holds the paired state field; its value is
                // a combined "country;state" string instead of a plain value.
                FormFieldInfo stateAttributeInfo = attributeInfo.Settings["DataCom.StateField"] as FormFieldInfo;
                if (stateAttributeInfo != null)
                {
                    // The field carrying the setting is passed first, as countryAttributeInfo, and
                    // the setting's value second, as stateAttributeInfo.
                    UpdateContactCountry(contact, attributeInfo, stateAttributeInfo, newValue);
                }
                else
                {
                    contact[item.FormFieldName] = newValue;
                }
            }
        }


        /// <summary>
        /// Updates contact country and state from <paramref name="value" /> (format: &lt;countrycode&gt;;&lt;statecode&gt;).
        /// </summary>
        /// <param name="contact">CMS contact</param>
        /// <param name="countryAttributeInfo">CMS attribute used to store country information.</param>
        /// <param name="stateAttributeInfo">CMS attribute used to store state information.</param>
        /// <param name="value">Value with &lt;countrycode&gt;;&lt;statecode&gt; format.</param>
        private void UpdateContactCountry(ContactInfo contact, FormFieldInfo countryAttributeInfo, FormFieldInfo stateAttributeInfo, object value)
        {
            // Expects exactly "country;state"; a value without a semicolon throws
            // IndexOutOfRangeException on countryCodes[1], and a null value throws.
            string[] countryCodes = ((string)value).Split(';');
            CountryInfo country = CountryInfoProvider.GetCountryInfo(countryCodes[0]);
            StateInfo state = StateInfoProvider.GetStateInfo(countryCodes[1]);

            // Unknown codes leave the existing country or state unchanged instead of clearing it.
            if (country != null)
            {
                // Integer fields get the ID and text fields the display name; any other data type
                // is left alone.
                switch (countryAttributeInfo.DataType)
                {
                    case FormFieldDataTypeEnum.Integer:
                    case FormFieldDataTypeEnum.LongInteger:
                        contact.SetValue(countryAttributeInfo.Name, country.CountryID);
                        break;

                    case FormFieldDataTypeEnum.Text:
                    case FormFieldDataTypeEnum.LongText:
                        contact.SetValue(countryAttributeInfo.Name, country.CountryDisplayName);
                        break;
                }
            }

            if (state != null)
            {
                switch (stateAttributeInfo.DataType)
                {
                    case FormFieldDataTypeEnum.Integer:
                    case FormFieldDataTypeEnum.LongInteger:
                        contact.SetValue(stateAttributeInfo.Name, state.StateID);
                        break;

                    case FormFieldDataTypeEnum.Text:
                    case FormFieldDataTypeEnum.LongText:
                        contact.SetValue(stateAttributeInfo.Name, state.StateDisplayName);
                        break;
                }
            }
        }
    }

    #endregion


}
