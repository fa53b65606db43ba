using System;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an <see cref="IContactProvider"/> implementation that uses the
    /// <see cref="IDataComClient"/> instance to communicate with data.com and return <see cref="Contact"/>
    /// objects.
    /// </summary>
    public sealed class ContactProvider : IContactProvider
    {
        #region "Private Fields"

        private readonly IDataComClient mClient;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets a value indicating whether it is possible to buy a contact using this instance and <see cref="GetContact"/>
        /// method.
        /// </summary>
        /// <value>A value indicating whether it is possible to buy a contact using this instance and <see cref="GetContact"/>
        /// method</value>
        public bool CanBuyContacts
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactProvider"/> class.
        /// </summary>
        /// <param name="client">The data.com client to use</param>
        public ContactProvider(IDataComClient client)
        {
            mClient = client;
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
            return mClient.SearchContacts(filter, pageIndex, pageSize);
        }

        /// <summary>
        /// Returns a <see cref="Contact"/> objects with the given <see cref="Contact.ContactId"/>.
        /// </summary>
        /// <param name="contactIdentifier">The contact identifier</param>
        /// <param name="purchaseFlag">The value indicating whether the contact record should be purchased from data.com</param>
        /// <returns>The contact object</returns>
        public Contact GetContact(long contactIdentifier, bool purchaseFlag)
        {
            throw new InvalidOperationException("[ContactProvider.GetContact]: The Data.com user credential or buyer identity is required to purchase a contact.");
        }
        #endregion
    }
}
