/*
 * Builds the full request URL for a data.com REST call from a base address, a resource path and
 * optional query parameters. Callers set the properties, and then ToString asks CreateParameters
 * to gather the token, paging, purchase flag, user credential, buyer identity and filter values
 * into a NameValueCollection, which it serializes as the query string. A property left at its
 * default value, such as an empty token, zero paging, a false flag or a null object, adds no
 * parameter.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace CMS.DataCom
{
    internal sealed class HttpResourceUri
    {
        #region "Private Fields"

        /// <summary>
        /// Turns the Filter into query parameters. It is created once per instance in the
        /// constructor.
        /// </summary>
        private readonly FilterTransformation mTransformation;
        #endregion

        #region "Public Properties"
        public string BaseUri
        {
            get;
            set;
        }

        public string ResourceId
        {
            get;
            set;
        }

        public string Token
        {
            get;
            set;
        }

        public int PageIndex
        {
            get;
            set;
        }

        public int PageSize
        {
            get;
            set;
        }

        public bool PurchaseFlag
        {
            get;
            set;
        }

        public NetworkCredential UserCredential
        {
            get;
            set;
        }

        public BuyerIdentity BuyerIdentity
        {
            get;
            set;
        }

        public Filter Filter
        {
            get;
            set;
        }

        #endregion

        #region "Public Methods"
        public HttpResourceUri()
        {
            mTransformation = new FilterTransformation();
        }

        public override string ToString()
        {
            var parameters = CreateParameters();

            var builder = new StringBuilder();
            builder.Append(BaseUri).Append(ResourceId);

            var hasQuery = false;
            // A key may hold several values. Each value has its '|' characters removed, empty
            // values are dropped, and the rest are joined with '|'. So the values "a|b", "" and
            // "c" become "ab|c". A key left with no values is omitted entirely.
            foreach (var key in parameters.AllKeys)
            {
                var filteredValues =
                    parameters.GetValues(key)
                              .Select(x => x.Replace("|", ""))
                              .Where(x => x != string.Empty)
                              .ToArray();

                if (filteredValues.Length > 0)
                {
                    var value = string.Join("|", filteredValues);
                    // The first emitted parameter opens the query with '?', and every later one
                    // adds '&'.
                    if (hasQuery)
                    {
                        builder.Append("&");
                    }
                    else
                    {
                        builder.Append("?");
                        hasQuery = true;
                    }

                    // data.com web service evaluates '(' and ')' characters
                    var encodedValue = HttpUtility.UrlEncode(value, Encoding.UTF8).Replace("(", "%28").Replace(")", "%29");
                    // Key names are appended unencoded; only the values are URL-encoded.
                    builder.Append(key).Append("=").Append(encodedValue);
                }
            }

            return builder.ToString();
        }
        #endregion

        #region "Private Methods"
        private NameValueCollection CreateParameters()
        {
            var parameters = new NameValueCollection();
            // The fixed parameters are set through the indexer, so each one replaces any earlier
            // value under the same key.
            if (!string.IsNullOrEmpty(Token))
            {
                SetToken(parameters, Token);
            }

            // Paging is emitted only when either value is positive, so a call with index 0 and
            // size 0 sends no offset or pageSize at all.
            if ((PageIndex > 0) || (PageSize > 0))
            {
                SetPaging(parameters, PageIndex, PageSize);
            }

            // Only a true flag is sent; false adds no purchaseFlag parameter.
            if (PurchaseFlag)
            {
                SetPurchaseFlag(parameters, PurchaseFlag);
            }

            if (UserCredential != null)
            {
                SetUserCredential(parameters, UserCredential);
            }

            if (BuyerIdentity != null)
            {
                SetBuyerIdentity(parameters, BuyerIdentity);
            }

            if (Filter != null)
            {
                var filterParameters = mTransformation.Execute(Filter);
                // Add appends the filter's values to any key already present instead of replacing
                // them, so ToString would join both with '|'.
                parameters.Add(filterParameters);
            }

            return parameters;
        }

        private void SetToken(NameValueCollection collection, string token)
        {
            collection["token"] = token;
        }

        private void SetUserCredential(NameValueCollection collection, NetworkCredential userCredential)
        {
            collection["username"] = userCredential.UserName;
            collection["password"] = userCredential.Password;
        }

        private void SetBuyerIdentity(NameValueCollection collection, BuyerIdentity buyerIdentity)
        {
            collection["endUserId"] = buyerIdentity.UserIdentifier;
            collection["endOrgId"] = buyerIdentity.OrganizationIdentifier;
        }

        private void SetPaging(NameValueCollection collection, int pageIndex, int pageSize)
        {
            // Converts the page index to an item offset: page 2 with size 25 gives offset 50.
            collection["offset"] = (pageIndex * pageSize).ToString("D", CultureInfo.InvariantCulture);
            collection["pageSize"] = pageSize.ToString("D", CultureInfo.InvariantCulture);
        }

        private void SetPurchaseFlag(NameValueCollection collection, bool purchaseFlag)
        {
            collection["purchaseFlag"] = purchaseFlag ? "true" : "false";
        } 
        #endregion
    }
}
