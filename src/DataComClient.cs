using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

using CMS.SettingsProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Provides an implementation of the REST client pattern for performing data.com web service REST actions
    /// on business objects.
    /// </summary>
    public sealed class DataComClient : IDataComClient
    {
        #region "Private Constants"

        private const string REST_API_BASE_URL = "https://www.jigsaw.com/rest/";

        private const string REST_API_URL_KEY = "CMSDataComApiUrl";
        #endregion

        #region "Private Fields"

        private readonly IHttpResourceProvider mResourceProvider;
        private readonly string mToken;

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="DataComClient"/> class.
        /// </summary>
        /// <param name="resourceProvider">The HTTP resource provider to use for retrieving the data</param>
        /// <param name="token">The Data.com API token to use in the method call</param>
        public DataComClient(IHttpResourceProvider resourceProvider, string token)
        {
            mResourceProvider = resourceProvider;
            mToken = token;
        }

        /// <summary>
        /// Returns a <see cref="CompanySearchResults"/> object whose search result collection contains instances of
        /// the <see cref="CompanySearchResult"/> class that match the specified filter criteria.
        /// </summary>
        /// <param name="filter">The filter criteria to use</param>
        /// <param name="pageIndex">The zero-indexed page of results</param>
        /// <param name="pageSize">The maximum number of items on a page</param>
        /// <returns>The search results object</returns>
        public CompanySearchResults SearchCompanies(CompanyFilter filter, int pageIndex, int pageSize)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = "searchCompany.json",
                Filter = filter,
                PageIndex = pageIndex,
                PageSize = pageSize
            };

            return GetResource<CompanySearchResults>(uri);
        }

        /// <summary>
        /// Returns a <see cref="Company"/> object with the specified <see cref="Company.CompanyId"/>.
        /// </summary>
        /// <param name="companyId">The company identifier</param>
        /// <returns>The company object</returns>
        public Company GetCompany(long companyId)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = string.Format("companies/{0}.json", companyId.ToString("D", CultureInfo.InvariantCulture)),
            };

            var companies = GetResource<CompanyList>(uri);
            return companies.Companies.SingleOrDefault(x => x.CompanyId == companyId);
        }

        /// <summary>
        /// Returns a <see cref="CompanyStructure"/> object that represents the entity and contact counts in the data.com
        /// company hierarchy.
        /// </summary>
        /// <param name="companyId">The company identifier</param>
        /// <returns>The company structure object</returns>
        public CompanyStructure GetCompanyStructure(long companyId)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = string.Format("companyContactCount/{0}.json", companyId.ToString("D", CultureInfo.InvariantCulture))
            };

            return GetResource<CompanyStructure>(uri);
        }

        /// <summary>
        /// Returns a <see cref="ContactSearchResults"/> object whose search result collection contains instances of
        /// the <see cref="Contact"/> class that match the specified filter criteria.
        /// </summary>
        /// <param name="filter">The filter criteria to use</param>
        /// <param name="pageIndex">The zero-indexed page of results</param>
        /// <param name="pageSize">The maximum number of items on a page</param>
        /// <returns>The search results object</returns>
        public ContactSearchResults SearchContacts(ContactFilter filter, int pageIndex, int pageSize)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = "searchContact.json",
                Filter = filter,
                PageIndex = pageIndex,
                PageSize = pageSize
            };

            return GetResource<ContactSearchResults>(uri);
        }

        /// <summary>
        /// Returns a <see cref="ContactSearchResults"/> object whose search result collection contains instances of
        /// the <see cref="Contact"/> class that match the specified filter criteria. The retreival is authenticated
        /// using the user name and password in the specified user credential object.
        /// </summary>
        /// <param name="filter">The filter criteria to use</param>
        /// <param name="pageIndex">The zero-indexed page of results</param>
        /// <param name="pageSize">The maximum number of items on a page</param>
        /// <param name="userCredential">The user credential containing the user's data.com account user name and
        /// password</param>
        /// <returns>The search results object</returns>
        public ContactSearchResults SearchContacts(ContactFilter filter, int pageIndex, int pageSize, NetworkCredential userCredential)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = "searchContact.json",
                Filter = filter,
                PageIndex = pageIndex,
                PageSize = pageSize,
                UserCredential = userCredential
            };

            return GetResource<ContactSearchResults>(uri);
        }

        /// <summary>
        /// Returns a <see cref="Contact"/> object with the given <see cref="Contact.ContactId"/>. The retreival is
        /// authenticated using the user name and password in the specified user credential object.
        /// </summary>
        /// <param name="contactId">The contact identifier</param>
        /// <param name="purchaseFlag">The value indicating whether the contact record should be purchased from data.com</param>
        /// <param name="userCredential">The user credential containing the user's data.com account user name and
        /// password</param>
        /// <returns>The contact object</returns>
        public Contact GetContact(long contactId, bool purchaseFlag, NetworkCredential userCredential)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = string.Format("contacts/{0}.json", contactId.ToString("D", CultureInfo.InvariantCulture)),
                PurchaseFlag = purchaseFlag,
                UserCredential = userCredential
            };

            var contacts = GetResource<ContactList>(uri);
            return contacts.Contacts.SingleOrDefault(x => x.ContactId == contactId);
        }

        /// <summary>
        /// Returns multiple <see cref="Contact"/> objects that match the given comma-separated list of identifiers in
        /// <paramref name="contactIdentifiers"/>. The retreival is authenticated  using the user name and password in
        /// the specified user credential object.
        /// </summary>
        /// <param name="contactIdentifiers">The comma-separated list of contact identifiers</param>
        /// <param name="purchaseFlag">The value indicating whether the contact records should be purchased from data.com</param>
        /// <param name="userCredential">The user credential containing the user's data.com account user name and
        /// password</param>
        /// <returns>The contact object</returns>
        public List<Contact> GetContacts(IList<long> contactIdentifiers, bool purchaseFlag, NetworkCredential userCredential)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = string.Format("contacts/{0}.json", string.Join(",", contactIdentifiers.Select(x => x.ToString("D", CultureInfo.InvariantCulture)).ToArray())),
                PurchaseFlag = purchaseFlag,
                UserCredential = userCredential
            };

            var contacts = GetResource<ContactList>(uri);
            return contacts.Contacts;
        }

        /// <summary>
        /// Returns a <see cref="ContactSearchResults"/> object whose search result collection contains instances of
        /// the <see cref="Contact"/> class that match the specified filter criteria. The retrieval is authenticated
        /// using the partner credential set at Data.com ahead of time.
        /// </summary>
        /// <param name="filter">The filter criteria to use</param>
        /// <param name="pageIndex">The zero-indexed page of results</param>
        /// <param name="pageSize">The maximum number of items on a page</param>
        /// <returns>The search results object</returns>
        public ContactSearchResults SearchPartnerContacts(ContactFilter filter, int pageIndex, int pageSize)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = "searchContact.json",
                Filter = filter,
                PageIndex = pageIndex,
                PageSize = pageSize
            };

            return GetResource<ContactSearchResults>(uri);
        }

        /// <summary>
        /// Returns a <see cref="Contact"/> object  that match the specified buyer identity in
        /// <paramref name="buyerIdentity"/>. The retrieval is authenticated using the partner credential set at
        /// Data.com ahead of time.
        /// </summary>
        /// <param name="contactId">The contact identifier</param>
        /// <param name="purchaseFlag">The value indicating whether the contact records should be purchased from data.com</param>
        /// <param name="buyerIdentity">The object to associate a contact purchase with a particular instance of the
        /// web site</param>
        /// <returns>The contact object</returns>
        public Contact GetPartnerContact(long contactId, bool purchaseFlag, BuyerIdentity buyerIdentity)
        {
            // searchContact.json does not support support purchaseFlag and buyerIdentity
            var uri = new HttpResourceUri
            {
                ResourceId = string.Format("partnerContacts/{0}.json", contactId.ToString("D", CultureInfo.InvariantCulture)),
                PurchaseFlag = purchaseFlag,
                BuyerIdentity = buyerIdentity
            };

            var contacts = GetResource<ContactList>(uri);
            return contacts.Contacts.SingleOrDefault(x => x.ContactId == contactId);
        }

        /// <summary>
        /// Returns a <see cref="Contact"/> object  that match the specified buyer identity in
        /// <paramref name="buyerIdentity"/>. The retrieval is authenticated using the partner credential set at
        /// Data.com ahead of time.
        /// </summary>
        public List<Contact> GetPartnerContacts(IList<long> contactIdentifiers, bool purchaseFlag, BuyerIdentity buyerIdentity)
        {
            // searchContact.json does not support support purchaseFlag and buyerIdentity
            var uri = new HttpResourceUri
            {
                ResourceId = string.Format(
                    "partnerContacts/{0}.json",
                    string.Join(",", contactIdentifiers.Select(x => x.ToString("D", CultureInfo.InvariantCulture)).ToArray())
                ),
                PurchaseFlag = purchaseFlag,
                BuyerIdentity = buyerIdentity
            };

            var contacts = GetResource<ContactList>(uri);
            return contacts.Contacts;
        }

        /// <summary>
        /// Gets a <see cref="User"/> object which represents a data.com user account with the given user credential.
        /// The user is authenticated using the user name and password in the specified user credential object.
        /// </summary>
        /// <param name="userCredential">The user credential containing the user's data.com account user name and
        /// password</param>
        /// <returns>The user object</returns>
        public User GetUser(NetworkCredential userCredential)
        {
            var uri = new HttpResourceUri
            {
                ResourceId = "user.json",
                UserCredential = userCredential,
            };

            return GetResource<User>(uri);
        }

        /// <summary>
        /// Determines whether the given user name and password combination is a valid data.com login.
        /// </summary>
        /// <param name="userCredential">The user credential</param>
        /// <returns>true if the login is valid, false otherwise</returns>
        public bool UserIsValid(NetworkCredential userCredential)
        {
            try
            {
                GetUser(userCredential);
                return true;
            }
            catch (DataComException e)
            {
                if (e.Errors.Count() == 1 && (e.Errors.First().ErrorCode == "LOGIN_FAIL"))
                {
                    return false;
                }

                throw;
            }
        }

        /// <summary>
        /// Gets a <see cref="Partner"/> object which represents a data.com partner account.
        /// </summary>
        /// <returns>The partner object</returns>
        public Partner GetCurrentPartner()
        {
            var uri = new HttpResourceUri
            {
                ResourceId = "partner.json",
            };

            return GetResource<Partner>(uri);
        }
        #endregion

        #region "Private Methods"
        private T GetResource<T>(HttpResourceUri resourceUri) where T : class
        {
            // Set the mandatory attributes
            var baseUrl = SettingsHelper.AppSettings[REST_API_URL_KEY];
            resourceUri.BaseUri = string.IsNullOrEmpty(baseUrl) ? REST_API_BASE_URL : baseUrl;
            resourceUri.Token = mToken;
            var resource = mResourceProvider.GetResource(resourceUri.ToString());

            if (resource.StatusCode == HttpStatusCode.OK)
            {
                return ParseResponse<T>(resource.Content);
            }

            if (ResponseContainsErrors(resource.Content))
            {
                var errors = ParseErrorResponse(resource.Content);
                throw new DataComException("[DataComService.ExecuteRequest]: The request failed.", errors);
            }

            throw new DataComException("[DataComService.ExecuteRequest]: Invalid response.");
        }

        private T ParseResponse<T>(string content) where T : class
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(content));
            return serializer.ReadObject(stream) as T;
        }

        private List<Error> ParseErrorResponse(string content)
        {
            var serializer = new DataContractJsonSerializer(typeof(List<Error>));
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(content));
            return serializer.ReadObject(stream) as List<Error>;
        }

        private bool ResponseContainsErrors(string content)
        {
            return content.Contains("errorCode") && content.Contains("errorMsg");
        } 
        #endregion
    }
}
