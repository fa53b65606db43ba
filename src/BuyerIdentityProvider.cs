using CMS.CMSHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an <see cref="IBuyerIdentityProvider"/> implementation that produces a <see cref="BuyerIdentity"/>
    /// object using information from the current context and session.
    /// </summary>
    public sealed class BuyerIdentityProvider : IBuyerIdentityProvider
    {
        /// <summary>
        /// Returns a <see cref="BuyerIdentity"/> object that identifies <see cref="CMSContext.CurrentUser"/> in
        /// <see cref="CMSContext.CurrentSiteName"/>.
        /// </summary>
        /// <returns>The buyer identity object</returns>
        public BuyerIdentity GetBuyerIdentity()
        {
            // Buyer identity is necessary when buying a data.com contact
            // If no buyer identity is provider, data.com assumes that the owner of the set username and password credentials is the buyer
            // Since the back-end applications support multiple users to share a single data.com credential, the set-up
            // may lead to confusion about what account purchased a particular contact
            // Therefore, a BuyerIdentity object should be supplied with an organization and user identifier
            // For the sake of simplicity, this implementation composes them using the current user's user name and current website name 
            var userIdentifier = CMSContext.CurrentUser.UserName;
            var organizationIdentifier = CMSContext.CurrentSiteName;
            return new BuyerIdentity(userIdentifier, organizationIdentifier);
        }
    }
}
