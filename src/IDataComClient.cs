namespace CMS.DataCom
{
    /// <summary>
    /// Represents a client of the data.com REST service.
    /// </summary>
    public interface IDataComClient
    {
        /// <summary>
        /// Returns the contacts that match the specified filter criteria.
        /// </summary>
        ContactSearchResults SearchContacts(ContactFilter filter, int pageIndex, int pageSize);
    }
}
