namespace CMS.DataCom
{
    /// <summary>
    /// Represents a provider of data.com companies.
    /// </summary>
    public interface ICompanyProvider
    {
        /// <summary>
        /// Returns the companies that match the specified filter criteria.
        /// </summary>
        CompanySearchResults SearchCompanies(CompanyFilter filter, int pageIndex, int pageSize);

        /// <summary>
        /// Returns the company with the given identifier.
        /// </summary>
        Company GetCompany(long companyIdentifier);
    }
}
