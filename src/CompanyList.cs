using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Class representing a list of companies.
    /// </summary>
    [DataContract(Name = "com.jigsaw.api.searchget.model.CompanyList")]
    public class CompanyList
    {
        /// <summary>
        /// Gets or sets the collection of companies.
        /// </summary>
        [DataMember(Name = "companies")]
        public List<Company> Companies
        {
            // Stays null when the response has no companies member.
            get;
            set;
        }
    }
}
