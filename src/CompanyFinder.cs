using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a utility class for finding <see cref="Company"/> instances in data.com using inexact identifiers.
    /// </summary>
    public sealed class CompanyFinder
    {
        #region "Private Fields"

        private readonly ICompanyProvider mProvider;
        private readonly List<string[]> mPatterns = new List<string[]>(); 
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyFinder"/> class using the specified
        /// <see cref="ICompanyProvider"/> instance. 
        /// </summary>
        /// <param name="provider">The company provider to use</param>
        public CompanyFinder(ICompanyProvider provider)
        {
            mProvider = provider;
        }

        /// <summary>
        /// Adds a pattern according to which the <see cref="Find"/> method will try to find a match.
        /// </summary>
        /// <param name="pattern">The pattern</param>
        public void AddPattern(params string[] pattern)
        {
            mPatterns.Add(pattern);
        }

        /// <summary>
        /// Finds the unique <see cref="Company"/> instance in the data.com database that matches the specified query
        /// constructed from the given <see cref="CompanyIdentity"/> and the registered <see cref="AddPattern"/> array
        /// of patterns.
        /// </summary>
        /// <param name="identity">The object containing inexact identification information about the company</param>
        /// <param name="filter">The data.com filter which produced a single search result tested against the specified
        /// identity</param>
        /// <returns>Returns the unique <see cref="Company"/> instance in the data.com that matches the specified creiteria
        /// or null if there are no matches or multiple matches</returns>
        public Company Find(CompanyIdentity identity, out CompanyFilter filter)
        {
            filter = null;
            foreach (var pattern in mPatterns)
            {
                if (Matches(pattern, identity))
                {
                    var newFilter = CreateFilter(pattern, identity);
                    var results = mProvider.SearchCompanies(newFilter, 0, 1);
                    if (results.TotalHits > 0)
                    {
                        filter = newFilter;
                        if (results.TotalHits == 1)
                        {
                            return mProvider.GetCompany(results.Results[0].CompanyId);
                        }

                        // Multiple matches cannot be resolved
                        break;
                    }
                }
            }

            return null;
        }
        #endregion

        #region "Private Methods"

        private CompanyFilter CreateFilter(string[] pattern, CompanyIdentity identity)
        {
            // Hard-code search pattern filter instantiation
            var filter = new CompanyFilter();
            foreach (var patternKey in pattern)
            {
                switch (patternKey)
                {
                    case "Name":
                        filter.Name.Add(identity.Name);
                        break;
                    default:
                        throw new Exception("[CompanyFinder.CreateFilter]: Invalid pattern.");
                }
            }

            return filter;
        }

        private bool Matches(string[] pattern, CompanyIdentity identity)
        {
            foreach (var patternKey in pattern)
            {
                switch (patternKey)
                {
                    case "Name":
                        if (!string.IsNullOrEmpty(identity.Name))
                        {
                            continue;
                        }
                        else
                        {
                            // Identification attribute cannot be empty
                            return false;
                        }
                    default:
                        throw new Exception("[CompanyFinder.CreateFilter]: Invalid pattern.");
                }
            }

            return true;
        }
        #endregion
    }
}
