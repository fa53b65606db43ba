using System;
using System.Linq;

using CMS.SettingsProvider;
using CMS.CMSHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents configuration of DataCom tools.
    /// </summary>
    public sealed class DataComConfiguration : IDataComConfiguration
    {
        #region "Constants"

        /// <summary>
        /// Name of <see cref="SettingsKeyInfo" /> item holding contact mapping string.
        /// </summary>
        private const string CONTACT_MAPPING_KEY = "CMSDataComContactMapping";

        /// <summary>
        /// Name of <see cref="SettingsKeyInfo" /> item holding company mapping string.
        /// </summary>
        private const string COMPANY_MAPPING_KEY = "CMSDataComCompanyMapping";

        /// <summary>
        /// Name of <see cref="SettingsKeyInfo" /> item switching on/off DataCom company API.
        /// </summary>
        private const string COMPANY_API_ENABLED_KEY = "CMSDataComCompanyApiEnabled";

        #endregion


        #region "Variables"

        /// <summary>
        /// Name of the site which configuration will be read. Null value means default settings.
        /// </summary>
        private string mSiteName;
        

        #endregion


        #region "Constructors"


        /// <summary>
        /// Creates new instance of <see cref="DataComConfiguration" /> class with default settings.
        /// </summary>
        public DataComConfiguration()
        {
            // Null site name means settings are read without a site prefix.
            mSiteName = null;
        }


        /// <summary>
        /// Creates new instance of <see cref="DataComConfiguration" /> class with settings from specified site.
        /// </summary>
        /// <param name="siteName">Name of the site. Null explicitly specifies global configuration (<see cref="SettingsKeyInfo.KeyIsGlobal" />).</param>
        public DataComConfiguration(string siteName)
        {
            mSiteName = siteName;
        }

        #endregion


        #region "Methods"

        
        /// <summary>
        /// Gets <see cref="EntityMapping" /> used for contacts.
        /// </summary>
        public EntityMapping GetContactMapping()
        {
            string value = GetStringSetting(CONTACT_MAPPING_KEY);

            // Empty or missing setting yields an empty mapping, so callers never need a null
            // check.
            if (string.IsNullOrEmpty(value))
            {
                return new EntityMapping();
            }

            EntityMappingSerializer serializer = new EntityMappingSerializer();
            
            return serializer.UnserializeEntityMapping(value);
        }


        /// <summary>
        /// Gets <see cref="EntityMapping" /> used for companies.
        /// </summary>
        public EntityMapping GetCompanyMapping()
        {
            string value = GetStringSetting(COMPANY_MAPPING_KEY);

            if (string.IsNullOrEmpty(value))
            {
                return new EntityMapping();
            }

            EntityMappingSerializer serializer = new EntityMappingSerializer();

            return serializer.UnserializeEntityMapping(value);
        }


        /// <summary>
        /// Checks if DataCom company API (merging companies, buying companies) is enabled.
        /// </summary>
        /// <returns><value>True</value> if DataCom company API is enabled.</returns>
        public bool IsCompanyApiEnabled()
        {
            // Unlike the mappings, this flag comes from application settings and is the same for
            // every site.
            string value = SettingsHelper.AppSettings[COMPANY_API_ENABLED_KEY];
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            value = value.ToLowerInvariant();

            // Case-insensitive; "True", "ON" and "Yes" enable it, anything else, including "1",
            // disables it.
            return value == "true" || value == "on" || value == "yes";
        }


        /// <summary>
        /// Gets setting from site.
        /// </summary>
        /// <param name="name">Name of the setting.</param>
        private string GetStringSetting(string name)
        {
            // Site settings are addressed as "SiteName.KeyName", e.g.
            // "MySite.CMSDataComContactMapping"; an empty site name also falls back to the global
            // key.
            if (!string.IsNullOrEmpty(mSiteName))
            {
                name = string.Format(
                    "{0}.{1}",
                    mSiteName,
                    name
                );
            }

            return SettingsKeyProvider.GetStringValue(name);
        }

        #endregion
    }
}
