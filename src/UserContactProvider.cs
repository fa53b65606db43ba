using System.Linq;
using System.Net;

namespace CMS.DataCom
{
    /// <summary>
    /// Class representing the contact provider which is user enabled (allows for searching and reservations).
    /// </summary>
    public sealed class UserContactProvider : IContactProvider
    {
        /// <summary>
        /// Contact provider that makes its calls with a user's network credential.
        /// </summary>
        private DataComClient mClient;
        
        private NetworkCredential mUserCredential;

        public NetworkCredential UserCredential
        {
            get
            {
                return mUserCredential;
            }
        }

        public bool CanBuyContacts
        {
            get
            {
                return true;
            }
        }

        public UserContactProvider(DataComClient client, NetworkCredential userCredential)
        {
            mClient = client;
            mUserCredential = userCredential;
        }

        /// <summary>
        /// Searches contacts from provider. User enabled.
        /// </summary>
        /// <param name="filter">Filter.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Contact search results.</returns>
        public ContactSearchResults SearchContacts(ContactFilter filter, int pageIndex, int pageSize)
        {
            // The search is first run with the user's credential; the results returned are always
            // this user result set.
            var resultsUser = mClient.SearchContacts(filter, pageIndex, pageSize, mUserCredential);

            // Owned contacts that come back without a company name trigger a second search with no
            // credential, run once per page, which is used only to fill in those names.
            if (resultsUser.Contacts.Any(x => x.Owned == true && string.IsNullOrEmpty(x.CompanyName)))
            {
                var resultsPartner = mClient.SearchContacts(filter, pageIndex, pageSize);

                foreach (var contact in resultsUser.Contacts.Where(x => x.Owned == true && string.IsNullOrEmpty(x.CompanyName)))
                {   
                    // Contacts are matched by ID between the two result sets; a name is copied
                    // only when the match has a non-empty company name, otherwise the blank is
                    // kept.
                    var companyContact = resultsPartner.Contacts.FirstOrDefault(x => x.ContactId == contact.ContactId);

                    if (companyContact != null && !string.IsNullOrEmpty(companyContact.CompanyName))
                    {
                        contact.CompanyName = companyContact.CompanyName;
                    }
                }
            }

            return resultsUser;
        }

        /// <summary>
        /// Gets specific contact. User enabled.
        /// </summary>
        /// <param name="contactIdentifier">Contact identifier.</param>
        /// <param name="purchaseFlag">Flag indicating whether purchase (as opposed to preview). True when purchasing.</param>
        /// <returns>Contact.</returns>
        public Contact GetContact(long contactIdentifier, bool purchaseFlag)
        {
            return mClient.GetContact(contactIdentifier, purchaseFlag, mUserCredential);
        }
    }
}
