/*
 * Static factory methods that assemble the DataCom connector's objects, each built fresh per call
 * with no state shared between calls. A client comes from CreateClient, which checks the license
 * and takes a token. It is passed into CreateContactProvider or CreateCompanyProvider, and the
 * provider is then wrapped by CreateContactFinder or CreateCompanyFinder. CreateContactIdentity
 * and CreateCompanyIdentity turn CMS contacts and accounts into identities whose CreateFilter
 * output feeds those searches. Form infos, entity infos and attribute mapper factories are built
 * here for the mapping side, with the company variants following the site configuration's company
 * API switch.
 */
using System;
using System.Linq;
using System.Net;

using CMS.FormEngine;
using CMS.LicenseProvider;
using CMS.OnlineMarketing;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.GlobalHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// Class providing methods for DataCom.
    /// </summary>
    public static class DataComHelper
    {
        public static IBuyerIdentityProvider GetBuyerIdentityProvider()
        {
            return new BuyerIdentityProvider();
        }

        public static IEntityAttributeFormatter GetEntityAttributeFormatter()
        {
            return new EntityAttributeFormatter();
        }

        /// <summary>
        /// A site ID whose name lookup comes back null or empty falls back to the parameterless
        /// configuration instead of a site-scoped one.
        /// </summary>
        public static IDataComConfiguration GetConfiguration(int siteId)
        {
            var siteName = SiteInfoProvider.GetSiteName(siteId);
            
            return string.IsNullOrEmpty(siteName) ? new DataComConfiguration() : new DataComConfiguration(siteName);
        }

        public static FormInfo GetContactFormInfo()
        {
            var transformation = new ContactFormInfoTransformation();
            // The form definition is transformed in place by Execute, so the returned object is
            // the transformed form.
            var contactFormInfo = FormHelper.GetFormInfo("OM.Contact", true);

            transformation.Execute(contactFormInfo);

            return contactFormInfo;
        }

        public static FormInfo GetAccountFormInfo()
        {
            var transformation = new AccountFormInfoTransformation();
            var accountFormInfo = FormHelper.GetFormInfo("OM.Account", true);
            
            transformation.Execute(accountFormInfo);

            return accountFormInfo;
        }

        public static EntityInfo GetContactEntityInfo()
        {
            var mapper = new ContactEntityInfoProvider();
            return mapper.GetEntityInfo();
        }

        public static EntityInfo GetCompanyEntityInfo(IDataComConfiguration configuration)
        {
            // The mapper's CompanyApiEnabled flag is read from the configuration, so the company
            // entity info follows the same switch as CreateCompanyProvider.
            var mapper = new CompanyEntityInfoProvider()
            {
                CompanyApiEnabled = configuration.IsCompanyApiEnabled()
            };

            return mapper.GetEntityInfo();
        }

        public static IEntityAttributeMapperFactory GetContactAttributeMapperFactory()
        {
            ICountryFinder countryFinder = new CountryFinder();
            IStateFinder stateFinder = new StateFinder();

            return new ContactAttributeMapperFactory(countryFinder, stateFinder);
        }

        public static IEntityAttributeMapperFactory GetCompanyAttributeMapperFactory()
        {
            ICountryFinder countryFinder = new CountryFinder();
            IStateFinder stateFinder = new StateFinder();

            return new CompanyAttributeMapperFactory(countryFinder, stateFinder);
        }

        public static DataComClient CreateClient(ITokenProvider tokenProvider)
        {
            // The license check runs before anything else, so an unlicensed domain gets an
            // exception and never builds a client or asks for a token.
            if(!LicenseHelper.CheckFeature(URLHelper.GetCurrentDomain(), FeatureEnum.DataCom))
            {
                var message = string.Format(ResHelper.GetString("licenselimitation.featurenotavailable"), "Data.com Connector");
                var exceptionMessage = string.Format("[DataComHelper.CreateService]: {0}", message);

                throw new Exception(exceptionMessage);
            }

            if(tokenProvider == null)
            {
                // A null token provider falls back to CMSTokenProvider, which is how the
                // parameterless overload gets its token.
                tokenProvider = new CMSTokenProvider();
            }

            IHttpResourceProvider httpProvider = new HttpResourceProvider()
            {
                Timeout = TimeSpan.FromSeconds(10)
            };

            // GetToken is called once here, so the client keeps the token it was built with.
            var client = new DataComClient(httpProvider, tokenProvider.GetToken());

            return client;
        }

        public static DataComClient CreateClient()
        {
            return CreateClient(null);
        }

        public static ContactIdentity CreateContactIdentity(ContactInfo contactInfo)
        {
            var identity = new ContactIdentity();
            
            if (!String.IsNullOrEmpty(contactInfo.ContactEmail))
            {
                identity.Email = contactInfo.ContactEmail;
            }

            if (!String.IsNullOrEmpty(contactInfo.ContactFirstName))
            {
                identity.FirstName = contactInfo.ContactFirstName;
            }

            // Last names starting with "Anonymous - " or "Merged contact - " stay out of the
            // identity, so they never reach the search filter or the identity comparison.
            if (!String.IsNullOrEmpty(contactInfo.ContactLastName) && !contactInfo.ContactLastName.StartsWithCSafe("Anonymous - ") && !contactInfo.ContactLastName.StartsWithCSafe("Merged contact - "))
            {
                identity.LastName = contactInfo.ContactLastName;
            }
            
            if (!String.IsNullOrEmpty(contactInfo.ContactCompanyName))
            {
                identity.CompanyName = contactInfo.ContactCompanyName;
            }
            else
            {
                // With no company name on the contact, the name of its chosen account is used
                // instead; no account, or an account with an empty name, leaves CompanyName null.
                var account = GetContactAccount(contactInfo);

                if (account != null && !String.IsNullOrEmpty(account.AccountName))
                {
                    identity.CompanyName = account.AccountName;
                }
            }

            return identity;
        }

        public static CompanyIdentity CreateCompanyIdentity(AccountInfo accountInfo)
        {
            var identity = new CompanyIdentity();

            if (!String.IsNullOrEmpty(accountInfo.AccountName))
            {
                identity.Name = accountInfo.AccountName;
            }
            
            return identity;
        }

        public static IContactProvider CreateContactProvider(DataComClient client, NetworkCredential credential)
        {
            // A non-null credential selects the user-scoped provider; null selects
            // ContactProvider, which is what the one-argument overload passes.
            if (credential != null)
            {                
                return new UserContactProvider(client, credential);
            }

            return new ContactProvider(client);
        }

        public static IContactProvider CreateContactProvider(DataComClient client)
        {
            return CreateContactProvider(client, null);
        }

        public static ICompanyProvider CreateCompanyProvider(DataComClient client, IDataComConfiguration configuration)
        {
            var isCompanyApiEnabled = configuration.IsCompanyApiEnabled();

            // With the company API disabled, companies come from the search-result provider
            // instead of CompanyProvider.
            if(!isCompanyApiEnabled)
            {
                return new CompanySearchResultProvider(client);
            }

            return new CompanyProvider(client);
        }

        public static ContactFinder CreateContactFinder(IContactProvider provider)
        {
            return new ContactFinder(provider);
        }

        public static CompanyFinder CreateCompanyFinder(ICompanyProvider provider)
        {
            var finder = new CompanyFinder(provider);
            // The finder is given the "Name" pattern, the only field CompanyIdentity fills.
            finder.AddPattern("Name");
            
            return finder;
        }

        private static AccountInfo GetContactAccount(ContactInfo contactInfo)
        {
            AccountInfo account = null;

            // With no accounts the result is null.
            if (contactInfo.Accounts.Count > 0)
            {
                if (contactInfo.Accounts.Count == 1)
                {
                    account = contactInfo.Accounts[0] as AccountInfo;
                }
                else
                {
                    // Accounts are ordered by AccountID and checked in three passes: first one
                    // where the contact is primary, else secondary, else the first account.
                    // Example: accounts 3 and 7, contact secondary on 7 and primary on none, gives
                    // 7; with neither role it gives 3.
                    account = contactInfo.Accounts.AsEnumerable().Cast<AccountInfo>().OrderBy(x => x.AccountID).FirstOrDefault(x => x.AccountPrimaryContactID == contactInfo.ContactID) ??
                              contactInfo.Accounts.AsEnumerable().Cast<AccountInfo>().OrderBy(x => x.AccountID).FirstOrDefault(x => x.AccountSecondaryContactID == contactInfo.ContactID) ??
                              contactInfo.Accounts.AsEnumerable().Cast<AccountInfo>().OrderBy(x => x.AccountID).FirstOrDefault();
                }
            }

            return account;
        }
    }
}
