namespace CMS.DataCom
{
    /// <summary>
    /// Provides the identity of the buyer of data.com contacts.
    /// </summary>
    public interface IBuyerIdentityProvider
    {
        /// <summary>
        /// Returns the buyer identity.
        /// </summary>
        BuyerIdentity GetBuyerIdentity();
    }
}
