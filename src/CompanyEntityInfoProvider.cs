using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Provides company entity info.
    /// </summary>
    public sealed class CompanyEntityInfoProvider
    {
        /// <summary>
        /// A collection containing all property names of a <see cref="Company"/> object.
        /// </summary>
        private HashSet<string> mCompleteAttributeNames = new HashSet<string>()
        {
            "Name", "Phone", "Website", "StockSymbol", "StockExchange", "Ownership", "FortuneRank", "EmployeeCount",
            "EmployeeRange", "Revenue", "RevenueRange", "Industry1", "Industry2", "Industry3", "SubIndustry1",
            "SubIndustry2", "SubIndustry3", "SicCode", "Address", "City", "ZipCode", "Country", "LinkInJigsaw"
        };

        /// <summary>
        /// A collection containing important property names of a <see cref="Company"/> object.
        /// </summary>
        private HashSet<string> mAttributeNames = new HashSet<string>()
        {
            "Name", "Address", "City", "ZipCode", "Country"
        };
        
        /// <summary>
        /// Gets or sets a value that determines if the entity info should contain complete information.
        /// </summary>
        public bool CompanyApiEnabled
        {
            // Decides which name set GetEntityInfo uses; the set is read on each call, so a change
            // applies to later calls only.
            get { return mCompanyApiEnabled; }
            set { mCompanyApiEnabled = value; }
        }
        
        /// <summary>
        /// Gets the entity info of a <see cref="Company"/> object.
        /// </summary>
        /// <returns>An <see cref="EntityInfo"/> object</returns>
        public EntityInfo GetEntityInfo()
        {
            // Names in the set that the Company type does not have as public instance properties
            // are silently left out.
            var attributeNames = mCompanyApiEnabled ? mCompleteAttributeNames : mAttributeNames;
            var entityAttributeInfos = typeof(Company).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => attributeNames.Contains(x.Name)).Select(x => new EntityAttributeInfo(x));
            return new EntityInfo(entityAttributeInfos);
        }
        
        private bool mCompanyApiEnabled = false;
    }
}
