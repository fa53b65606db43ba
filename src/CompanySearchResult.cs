using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Basic company record returned when companies are searched. It carries fewer fields than
    /// Company and no display attributes.
    /// </summary>
    [DataContract(Name = "com.jigsaw.api.searchget.model.CompanyBasic")]
    public class CompanySearchResult
    {
        /// <summary>
        /// Gets or sets the company ID.
        /// </summary>
        [DataMember(Name = "companyId")]
        public long CompanyId
        {
            // Uses the same long identifier as Company.CompanyId, so search results can be matched
            // to full records.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        [DataMember(Name = "address")]
        public string Address
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        [DataMember(Name = "city")]
        public string City
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        [DataMember(Name = "state")]
        public string State
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ZIP.
        /// </summary>
        [DataMember(Name = "zip")]
        public string ZipCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        [DataMember(Name = "country")]
        public string Country
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of active contacts for the company.
        /// </summary>
        [DataMember(Name = "activeContacts")]
        public int? ActiveContactCount
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets whether the company is graveyarded.
        /// </summary>
        [DataMember(Name = "graveyarded")]
        public bool? Graveyarded
        {
            get;
            set;
        }
    } 
}
