using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Company contact counts split by department and level; the contract name is the service's
    /// type name.
    /// </summary>
    [DataContract(Name = "CompanyContactCount")]
    public class CompanyStructure
    {
        /// <summary>
        /// Gets or sets the company ID.
        /// </summary>
        [DataMember(Name = "id")]
        public int CompanyId
        {
            // This ID is an int, while the company types above use long.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        [DataMember(Name = "url")]
        public string Url
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of contacts.
        /// </summary>
        [DataMember(Name = "contact_count")]
        public int? ContactCount
        {
            // Nullable because the service may leave out the count.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        [DataMember(Name = "departments")]
        public List<Department> Departments
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        [DataMember(Name = "levels")]
        public List<Level> Levels
        {
            get;
            set;
        }
    }
}
