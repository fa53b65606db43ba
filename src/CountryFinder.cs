/*
 * Looks up a CountryInfo from a country name given as text. It first tries a small table that
 * translates certain names to a code name, then falls back to matching the display name, and
 * returns null when neither finds a country.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.IO;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a DataCom country finder.
    /// </summary>
    public sealed class CountryFinder : ICountryFinder
    {
        #region Private fields

        /// <summary>
        /// Static, so it is shared by all instances. Keys are compared case-sensitively, so only
        /// the exact text "United States" is translated to "USA".
        /// </summary>
        private static Dictionary<string, string> mCodeNames = new Dictionary<string, string>()
        {
            { "United States", "USA" }
        };
        
        #endregion
        
        #region ICountryFinder interface members
        
        /// <summary>
        /// Finds a country from the specified name.
        /// </summary>
        /// <param name="name">The country name</param>
        /// <returns>
        /// A <see cref="CountryInfo"/> object.
        /// </returns>
        public CountryInfo Find(string name)
        {
            CountryInfo countryInfo = null;
            
            if (mCodeNames.ContainsKey(name))
            {
                string codeName = mCodeNames[name];
                // Single quotes are doubled so the value stays a single SQL string literal, for
                // example O'X becomes 'O''X'.
                countryInfo = CountryInfoProvider.GetCountries(string.Format("CountryName = '{0}'", codeName.Replace("'", "''")), "CountryName").FirstOrDefault();
            }
            
            if (countryInfo == null)
            {
                // Reached when the name is not in the table or its code name matched nothing. A
                // null name never gets here, because Dictionary.ContainsKey throws
                // ArgumentNullException for a null key.
                countryInfo = CountryInfoProvider.GetCountries(string.Format("CountryDisplayName = '{0}'", name.Replace("'", "''")), "CountryName").FirstOrDefault();
            }
            
            return countryInfo;
        }
        
        #endregion
    }
}
