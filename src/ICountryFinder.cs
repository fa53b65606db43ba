using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a DataCom country finder.
    /// </summary>
    public interface ICountryFinder
    {
        /// <summary>
        /// Finds a country from the specified name.
        /// </summary>
        CountryInfo Find(string name);
    }
}
