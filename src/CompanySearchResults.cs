using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Class containing result for company searching.
    /// </summary>
    [DataContract(Name = "com.jigsaw.api.searchget.model.CompanyBasicList")]
    public class CompanySearchResults
    {
        /// <summary>
        /// Gets or sets the total number of companies.
        /// </summary>
        [DataMember(Name = "totalHits")]
        public long TotalHits
        {
            // Total number of matches across all pages, not the number of items in Results.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the result list.
        /// </summary>
        [DataMember(Name = "companies")]
        public List<CompanySearchResult> Results
        {
            get;
            set;
        }
    }
}
