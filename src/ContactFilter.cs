using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Class containing filter parameters for contacts.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ContactFilter : Filter
    {
        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        [DataMember(Name = "companyId")]
        public int? CompanyId
        {
            // This ID is an int, while CompanyFilter.CompanyId and Company.CompanyId are long.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        [DataMember(Name = "title")]
        public string Title
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        [DataMember(Name = "companyName")]
        public string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        [DataMember(Name = "lastname")]
        public string LastName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        [DataMember(Name = "firstname")]
        public string FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of level filters.
        /// </summary>
        [DataMember(Name = "levels")]
        public List<string> Level
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of department filters.
        /// </summary>
        [DataMember(Name = "departments")]
        public List<string> Department
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        [DataMember(Name = "email")]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes new instance of the <see cref="ContactFilter"/> class.
        /// </summary>
        public ContactFilter()
        {
            // Only the list fields are set up here; the string fields and the company ID stay null
            // until assigned.
            Level = new List<string>();
            Department = new List<string>();
        }
    }
}
