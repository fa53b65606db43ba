using System.Linq;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a utility class for finding <see cref="Contact"/> instances in data.com using inexact identifiers.
    /// </summary>
    public sealed class ContactFinder
    {
        #region "Private Fields"

        private readonly IContactProvider mProvider; 
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactFinder"/> class using the specified
        /// <see cref="IContactProvider"/> instance. 
        /// </summary>
        /// <param name="provider">The contact provider to use</param>
        public ContactFinder(IContactProvider provider)
        {
            mProvider = provider;
        }

        /// <summary>
        /// Finds the unique <see cref="Contact"/> instance in the data.com database that matches the specified query
        /// constructed from the given <see cref="ContactIdentity"/>. If the matching returns multiple matches, it tried
        /// to refine the criteria by checking whether each returned contact object uses the same set of identifiers set
        /// in the <see cref="ContactIdentity"/> object.
        /// </summary>
        /// <param name="identity">The object containing inexact identification information about the contact</param>
        /// <returns>Returns the unique <see cref="Contact"/> instance in the data.com that matches the specified creiteria
        /// or null if there are no matches or unreducible multiple matches</returns>
        public Contact Find(ContactIdentity identity)
        {
            var filter = identity.CreateFilter();
            var results = mProvider.SearchContacts(filter, 0, 0);
            if (results.TotalHits > 0)
            {
                if (results.TotalHits == 1)
                {
                    return results.Contacts[0];
                }

                // The search function matched multiple contacts
                // If the ContactIdentity did not have all attributes defined, these could be simply contact with the attributes undefined
                // Therefore, the multiple satisfying contacts should be filtered using EqualsInExistingProperties
                var contactsFoundInExistingProperties = results.Contacts.Where(x => identity.EqualsInExistingProperties(x)).ToList();
                if (contactsFoundInExistingProperties.Count == 1)
                {
                    return contactsFoundInExistingProperties.First();
                }
            }

            return null;
        }
        #endregion
    }
}
