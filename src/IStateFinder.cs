using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a DataCom state finder.
    /// </summary>
    public interface IStateFinder
    {
        /// <summary>
        /// Finds a state from the specified name and a country.
        /// </summary>
        StateInfo Find(string name, CountryInfo country);
    }
}
