namespace CMS.DataCom
{
    /// <summary>
    /// Represents configuration of DataCom tools.
    /// </summary>
    public interface IDataComConfiguration
    {
        /// <summary>
        /// Gets <see cref="EntityMapping" /> used for contacts.
        /// </summary>
        EntityMapping GetContactMapping();

        /// <summary>
        /// Gets <see cref="EntityMapping" /> used for companies.
        /// </summary>
        EntityMapping GetCompanyMapping();

        /// <summary>
        /// Checks if DataCom company API is enabled.
        /// </summary>
        bool IsCompanyApiEnabled();
    }
}
