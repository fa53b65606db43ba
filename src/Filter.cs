using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Class containing filter parameters.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Filter
    {
        /// <summary>
        /// Gets or sets collection of country filters.
        /// </summary>
        [DataMember(Name = "country")]
        public List<string> Country
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of state filters.
        /// </summary>
        [DataMember(Name = "state")]
        public List<string> State
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of metro area filters.
        /// </summary>
        [DataMember(Name = "metroArea")]
        public List<string> MetroArea
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of area code filters.
        /// </summary>
        [DataMember(Name = "areaCode")]
        public List<string> AreaCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets collection of zip code filters.
        /// </summary>
        [DataMember(Name = "zipCode")]
        public List<string> ZipCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether to include graveyard in results.
        /// </summary>
        [DataMember(Name = "includeGraveyard")]
        public bool IncludeGraveyard
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Filter"/> class.
        /// </summary>
        public Filter()
        {
            // Every list starts empty instead of null so callers can add values straight away;
            // graveyard entries are left out unless requested.
            Country = new List<string>();
            State = new List<string>();
            MetroArea = new List<string>();
            AreaCode = new List<string>();
            ZipCode = new List<string>();
            IncludeGraveyard = false;
        }
    }
}
