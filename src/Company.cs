using System;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Class containing results for company searching.
    /// </summary>
    [Serializable]
    [DataContract(Name = "com.jigsaw.api.searchget.model.Company")]
    public class Company
    {
        /// <summary>
        /// Gets or sets the company ID.
        /// </summary>
        [DataMember(Name = "companyId")]
        [Display("{$datacom.company.companyid$}")]
        public long CompanyId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember(Name = "name")]
        [Display("{$datacom.company.name$}")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        [DataMember(Name = "phone")]
        [Display("{$datacom.company.phone$}")]
        public string Phone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the website.
        /// </summary>
        [DataMember(Name = "website")]
        [Display("{$datacom.company.website$}")]
        public string Website
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stock symbol.
        /// </summary>
        [DataMember(Name = "stockSymbol")]
        [Display("{$datacom.company.stocksymbol$}")]
        public string StockSymbol
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stock exchange.
        /// </summary>
        [DataMember(Name = "stockExchange")]
        [Display("{$datacom.company.stockexchange$}")]
        public string StockExchange
        {
            get;
            set;
        }

        /// <remarks>
        /// Sorry, there are no possible values available in API documentation. You must use the picklists endpoint to determine possible values.
        /// </remarks>
        /// <summary>
        /// Gets or sets the ownership.
        /// </summary>
        [DataMember(Name = "ownership")]
        [Display("{$datacom.company.ownership$}")]
        public string Ownership
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the fortune rank.
        /// </summary>
        [DataMember(Name = "fortuneRank")]
        [Display("{$datacom.company.fortunerank$}")]
        public int? FortuneRank
        {
            // Nullable because the service may leave out this value, as it may for the other
            // nullable numbers below.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the employee count.
        /// </summary>
        [DataMember(Name = "employeeCount")]
        [Display("{$datacom.company.employeecount$}")]
        public int? EmployeeCount
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the employee range text representation.</para>
        /// <para>Use <see cref="EmployeeCount"/> for the numeric representation.</para>
        /// </summary>
        [DataMember(Name = "employeeRange")]
        [Display("{$datacom.company.employeerange$}")]
        public string EmployeeRange
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the revenue.
        /// </summary>
        [DataMember(Name = "revenue")]
        [Display("{$datacom.company.revenue$}")]
        public decimal? Revenue
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the revenue range text representation.</para>
        /// <para>Use <see cref="Revenue"/> for the numeric representation.</para>
        /// </summary>
        [DataMember(Name = "revenueRange")]
        [Display("{$datacom.company.revenuerange$}")]
        public string RevenueRange
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the primary industry.
        /// </summary>
        [DataMember(Name = "industry1")]
        [Display("{$datacom.company.industry1$}")]
        public string Industry1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the secondary industry.
        /// </summary>
        [DataMember(Name = "industry2")]
        [Display("{$datacom.company.industry2$}")]
        public string Industry2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the third industry.
        /// </summary>
        [DataMember(Name = "industry3")]
        [Display("{$datacom.company.industry3$}")]
        public string Industry3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the primary sub industry for the company.
        /// </summary>
        [DataMember(Name = "subIndustry1")]
        [Display("{$datacom.company.subindustry1$}")]
        public string SubIndustry1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the secondary sub industry for the company.
        /// </summary>
        [DataMember(Name = "subIndustry2")]
        [Display("{$datacom.company.subindustry2$}")]
        public string SubIndustry2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the third sub industry for the company.
        /// </summary>
        [DataMember(Name = "subIndustry3")]
        [Display("{$datacom.company.subindustry3$}")]
        public string SubIndustry3
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SIC code.
        /// </summary>
        [DataMember(Name = "sicCode")]
        [Display("{$datacom.company.siccode$}")]
        public string SicCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        [DataMember(Name = "address")]
        [Display("{$datacom.company.address$}")]
        public string Address
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        [DataMember(Name = "city")]
        [Display("{$datacom.company.city$}")]
        public string City
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        [DataMember(Name = "state")]
        [Display("{$datacom.company.state$}")]
        public string State
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        [DataMember(Name = "zip")]
        [Display("{$datacom.company.zip$}")]
        public string ZipCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        [DataMember(Name = "country")]
        [Display("{$datacom.company.country$}")]
        public string Country
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of active contacts for the company.
        /// </summary>
        [DataMember(Name = "activeContacts")]
        [Display("{$datacom.company.activecontacts$}")]
        public int? ActiveContactCount
        {
            get;
            set;
        }

        /// <summary>
        /// Raw creation text as received; it is public so the serializer can fill it, and the typed
        /// value is read through CreationDateTime.
        /// </summary>
        [DataMember(Name = "createdOn")]
        public string creationDateTimeText;

        /// <summary>
        /// Gets the creation datetime.
        /// </summary>
        [Display("{$datacom.company.creationdatetime$}")]
        public DateTime? CreationDateTime
        {
            // Parsed again on each read; an empty or missing value gives null instead of a parse
            // attempt.
            get
            {
                if(String.IsNullOrEmpty(creationDateTimeText))
                {
                    return null;
                }

                return DateTimeParser.Parse(creationDateTimeText);
            }
        }
        
        /// <summary>
        /// Gets or sets the Jigsaw link in Jigsaw.
        /// </summary>
        [DataMember(Name = "linkInJigsaw")]
        [Display("{$datacom.company.linkinjigsaw$}")]
        public string LinkInJigsaw
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the company is graveyarded.
        /// </summary>
        [DataMember(Name = "graveyarded")]
        [Display("{$datacom.company.graveyarded$}")]
        public bool? Graveyarded
        {
            get;
            set;
        }
        
        /// <summary>
        /// Raw last-modified text as received; read the parsed value through
        /// LastModificationDateTime.
        /// </summary>
        [DataMember(Name = "updatedDate")]
        public string lastModificationDateTimeText;

        /// <summary>
        /// Gets the last modification datetime.
        /// </summary>
        [Display("{$datacom.company.lastmodificationdatetime$}")]
        public DateTime? LastModificationDateTime
        {
            // Parsed again on each read; an empty or missing value gives null.
            get
            {
                if(String.IsNullOrEmpty(lastModificationDateTimeText))
                {
                    return null;
                }

                return DateTimeParser.Parse(lastModificationDateTimeText);
            }
        }

        /// <summary>
        /// Gets or sets the wiki text.
        /// </summary>
        [DataMember(Name = "currentWiki")]
        [Display("{$datacom.company.currentwikitext$}")]
        public string CurrentWikiText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the URL to current logo.
        /// </summary>
        [DataMember(Name = "currentLogo")]
        [Display("{$datacom.company.currentlogourl$}")]
        public string CurrentLogoUrl
        {
            get;
            set;
        }
    } 
}
