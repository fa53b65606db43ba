using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Class containing filter parameters for companies.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CompanyFilter : Filter
    {
        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        [DataMember(Name = "companyId")]
        public long? CompanyId
        {
            // Left null unless set, so no company ID is applied by default.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets collection of name filters.
        /// </summary>
        [DataMember(Name = "name")]
        public List<string> Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of industry filters.
        /// </summary>
        [DataMember(Name = "industry")]
        public List<string> Industry
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of subindustry filters.
        /// </summary>
        [DataMember(Name = "subIndustry")]
        public List<string> Subindustry
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of employee count filters.
        /// </summary>
        [DataMember(Name = "employees")]
        public List<string> EmployeeCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of revenue filters.
        /// </summary>
        [DataMember(Name = "revenue")]
        public List<string> Revenue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of ownership filters.
        /// </summary>
        [DataMember(Name = "ownership")]
        public List<string> Ownership
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of website type filters.
        /// </summary>
        [DataMember(Name = "websiteType")]
        public List<string> WebsiteType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the fortune rank.
        /// </summary>
        [DataMember(Name = "fortuneRank")]
        public int? FortuneRank
        {
            // Left null unless set, so no fortune rank is applied by default.
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyFilter"/> class.
        /// </summary>
        public CompanyFilter()
        {
            // The list filters start empty so CompanyIdentity.CreateFilter and other callers can
            // add to them without a null check.
            Name = new List<string>();
            Industry = new List<string>();
            Subindustry = new List<string>();
            EmployeeCount = new List<string>();
            Revenue = new List<string>();
            Ownership = new List<string>();
            WebsiteType = new List<string>();
        }
    } 
}
