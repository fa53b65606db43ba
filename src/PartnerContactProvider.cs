namespace CMS.DataCom
{
    /// <summary>
    /// Class representing the contact provider which is partner enabled.
    /// </summary>
    public sealed class PartnerContactProvider : IContactProvider
    {
        /// <summary>
        /// Contact provider that searches and fetches contacts through the partner calls on behalf
        /// of a fixed buyer identity.
        /// </summary>
        private DataComClient mClient;

        private BuyerIdentity mBuyerIdentity;

        public BuyerIdentity BuyerIdentity
        {
            get
            {
                return mBuyerIdentity;
            }
        }

        /// <summary>
        /// Always reports that contacts can be bought.
        /// </summary>
        public bool CanBuyContacts
        {
            get
            {
                return true;
            }
        }

        public PartnerContactProvider(DataComClient client, BuyerIdentity buyerIdentity)
        {
            mClient = client;
            mBuyerIdentity = buyerIdentity;
        }

        /// <summary>
        /// Searches contacts from provider. Partner enabled.
        /// </summary>
        /// <param name="filter">Filter.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>Contact search results.</returns>
        public ContactSearchResults SearchContacts(ContactFilter filter, int pageIndex, int pageSize)
        {
            // Search goes through the partner search call; the buyer identity is not passed here.
            return mClient.SearchPartnerContacts(filter, pageIndex, pageSize);
        }

        /// <summary>
        /// Gets specific contact. Partner enabled.
        /// </summary>
        /// <param name="contactIdentifier">Contact identifier.</param>
        /// <param name="purchaseFlag">Flag indicating whether purchase (as opposed to preview). True when purchasing.</param>
        /// <returns>Contact.</returns>
        public Contact GetContact(long contactIdentifier, bool purchaseFlag)
        {
            // The buyer identity given at construction goes with every contact fetch, for both
            // preview and purchase.
            return mClient.GetPartnerContact(contactIdentifier, purchaseFlag, mBuyerIdentity);
        }
    }
}
