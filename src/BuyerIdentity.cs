namespace CMS.DataCom
{
    /// <summary>
    /// Identifies the organization, which buys a contact.
    /// </summary>
    public sealed class BuyerIdentity
    {
        #region "Private Fields"

        private string mUserIdentifier;
        private string mOrganizationIdentifier;

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets a user identifier as assigned by the organization.
        /// </summary>
        /// <value>User identifier as assigned by the organization</value>
        public string UserIdentifier
        {
            get
            {
                return mUserIdentifier;
            }
        }

        /// <summary>
        /// Gets an organization identifier as assigned by the organization.
        /// </summary>
        /// <value>Organization identifier as assigned by the organization</value>
        public string OrganizationIdentifier
        {
            get
            {
                return mOrganizationIdentifier;
            }
        } 

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Initializes a new instance of the <see cref="BuyerIdentity"/> class.
        /// </summary>
        /// <param name="userIdentifier">User identifier as assigned by the organization</param>
        /// <param name="organizationIdentifier">Organization identifier as assigned by the organization</param>
        public BuyerIdentity(string userIdentifier, string organizationIdentifier)
        {
            mUserIdentifier = userIdentifier;
            mOrganizationIdentifier = organizationIdentifier;
        } 

        #endregion
    }
}
