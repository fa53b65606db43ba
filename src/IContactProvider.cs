namespace CMS.DataCom
{
    /// <summary>
    /// Represents a provider of data.com contacts.
    /// </summary>
    public interface IContactProvider
    {
        /// <summary>
        /// Gets a value indicating whether contacts can be bought through <see cref="GetContact"/>.
        /// </summary>
        bool CanBuyContacts { get; }

        /// <summary>
        /// Returns the contacts that match the specified filter criteria.
        /// </summary>
        ContactSearchResults SearchContacts(ContactFilter filter, int pageIndex, int pageSize);

        /// <summary>
        /// Returns the contact with the given identifier, bought when <paramref name="purchaseFlag"/> is true.
        /// </summary>
        Contact GetContact(long contactIdentifier, bool purchaseFlag);
    }
}
