namespace CMS.DataCom
{
    /// <summary>
    /// Represents an <see cref="ICompanyProvider"/> implementation that uses the
    /// <see cref="DataComClient"/> instance to communicate with data.com and return <see cref="Company"/>
    /// objects.
    /// </summary>
    public sealed class CompanyProvider : ICompanyProvider
    {
        private readonly DataComClient mClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyProvider"/> class.
        /// </summary>
        /// <param name="client">The data.com client to use</param>
        public CompanyProvider(DataComClient client)
        {
            mClient = client;
        }

        /// <summary>
        /// Returns a <see cref="CompanySearchResults"/> object whose search result collection contains instances of
        /// the <see cref="Company"/> class that match the specified filter criteria.
        /// </summary>
        /// <param name="filter">The filter criteria to use</param>
        /// <param name="pageIndex">The zero-indexed page of results</param>
        /// <param name="pageSize">The maximum number of items on a page</param>
        /// <returns>The search results object</returns>
        public CompanySearchResults SearchCompanies(CompanyFilter filter, int pageIndex, int pageSize)
        {
            return mClient.SearchCompanies(filter, pageIndex, pageSize);
        }

        /// <summary>
        /// Returns a <see cref="Company"/> object with the specified <see cref="Company.CompanyId"/>.
        /// </summary>
        /// <param name="companyIdentifier">The company identifier</param>
        /// <returns>The company object</returns>
        public Company GetCompany(long companyIdentifier)
        {
            return mClient.GetCompany(companyIdentifier);
        }
    }
}
