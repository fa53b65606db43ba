using System.Linq;
using System.Web;

using CMS.SiteProvider;
using CMS.GlobalHelper;
using CMS.IO;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a DataCom state finder.
    /// </summary>
    public sealed class StateFinder : IStateFinder
    {
        #region IStateFinder interface members
        
        /// <summary>
        /// Finds a state from the specified name and a country.
        /// </summary>
        /// <param name="name">The state name</param>
        /// <param name="country">The country info object</param>
        /// <returns>
        /// A <see cref="StateInfo"/> object.
        /// </returns>
        public StateInfo Find(string name, CountryInfo country)
        {
            // Matches on the state code, not the display name, and only within the given country;
            // a null country throws, and two states sharing a code make SingleOrDefault throw.
            return StateInfoProvider.GetCountryStates(country.CountryID).SingleOrDefault(x => x.StateCode == name);
        }
        
        #endregion
    }
}
