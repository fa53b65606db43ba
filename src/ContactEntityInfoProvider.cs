using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Provides contact API entity info.
    /// </summary>
    public sealed class ContactEntityInfoProvider
    {
        #region Private fields
        
        /// <summary>
        /// A collection containing selected property names of a <see cref="Contact"/> object.
        /// </summary>
        private HashSet<string> mAttributeNames = new HashSet<string>()
        {
            "Title", "CompanyName", "FirstName", "LastName", "City", "Country", "ZipCode", "AreaCode", "Phone", "Email", "Address"
        };

        #endregion
        
        #region Public methods
        
        /// <summary>
        /// Gets the entity info of a <see cref="Contact"/> object.
        /// </summary>
        /// <returns>An <see cref="EntityInfo"/> object</returns>
        public EntityInfo GetEntityInfo()
        {
            // Only public instance properties whose names are in the set become attributes; a set
            // name with no matching property is skipped without error.
            var entityAttributeInfos = typeof(Contact).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => mAttributeNames.Contains(x.Name)).Select(x => new EntityAttributeInfo(x));
            return new EntityInfo(entityAttributeInfos);
        }
        
        #endregion
    }
}
