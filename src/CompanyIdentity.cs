namespace CMS.DataCom
{
    /// <summary>
    /// Class representing an identity of company which allows for its searching.
    /// </summary>
    public sealed class CompanyIdentity
    {
        /// <summary>
        /// Gets or sets the company name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a filter holding the name only when it is non-empty; an empty or null name gives
        /// a filter with no name values.
        /// </summary>
        public CompanyFilter CreateFilter()
        {
            var filter = new CompanyFilter();

            if (!string.IsNullOrEmpty(Name))
            {
                filter.Name.Add(Name);
            }
            
            return filter;
        }
    }
}
