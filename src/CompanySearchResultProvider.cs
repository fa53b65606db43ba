using System.Linq;
using System.Collections.Generic;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an <see cref="ICompanyProvider"/> implementation that uses the
    /// <see cref="DataComClient"/> instance to communicate with data.com and return <see cref="CompanySearchResult"/>
    /// instances.
    /// </summary>
    public sealed class CompanySearchResultProvider : ICompanyProvider
    {
        private readonly DataComClient mClient;
        private Dictionary<long, CompanySearchResult> mSearchResults;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompanySearchResultProvider"/> class.
        /// </summary>
        /// <param name="client">The data.com client to use</param>
        public CompanySearchResultProvider(DataComClient client)
        {
            mClient = client;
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
            var results = mClient.SearchCompanies(filter, pageIndex, pageSize);
            mSearchResults = results.Results.ToDictionary(x => x.CompanyId);
            return results;
        }

        /// <summary>
        /// Returns a 'partial' <see cref="Company"/> instance that matches the specified identifier in
        /// <see cref="Company.CompanyId"/>. If there are no records matching the criteria, the method constructs
        /// the instance by querying data.com. The instance does not include entity references such as the parent company
        /// and country state.
        /// </summary>
        /// <param name="companyIdentifier">The company identifier</param>
        /// <returns>The company object</returns>
        public Company GetCompany(long companyIdentifier)
        {
            // If there is no lookup dictionary, the instance will be retrieved later
            CompanySearchResult result = null;
            if (mSearchResults != null)
            {
                mSearchResults.TryGetValue(companyIdentifier, out result);
            }

            // If cannot be obtained from the dictionary, retrive the result from the web service
            if (result == null)
            {
                var filter = new CompanyFilter { CompanyId = companyIdentifier };
                var results = mClient.SearchCompanies(filter, 0, 1);
                result = results.Results.FirstOrDefault();
                if (result == null)
                {
                    // Result does not exist
                    return null;
                }
            }

            return result.ToCompany();
        }
    }
}
