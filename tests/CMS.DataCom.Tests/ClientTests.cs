/*
 * Tests the Data.com client, its providers and its finders against the local replacement service,
 * each test opening its own Service; the IDs, counts and point balances asserted come from that
 * service's seeded data. It covers contact search filters and paging, ownership and point
 * deductions for a user and for the partner token, company lookup through either provider, company
 * structure counts, login checks, retries on the plan limit and the finders' need for exactly one
 * match. CMSContext.CurrentUser and SettingsHelper.AppSettings are static, so values set there by
 * one test stay for later ones.
 */
using System;
using System.Diagnostics;
using System.Linq;

using CMS.CMSHelper;
using CMS.DataCom;
using CMS.OnlineMarketing;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using Xunit;

public class ClientTests
{
    [Fact]
    public void ContactSearchSendsTheFilterAndPagesTheMatches()
    {
        using (var service = new Service())
        {
            // FirstName matches case-insensitively and the two countries act as alternatives: two
            // contacts match, and pages of one give 1005 at offset 0 and 1006 at offset 1.
            var filter = new ContactFilter { FirstName = "alice" };
            filter.Country.Add("Canada");
            filter.Country.Add("Mexico");
            var results = service.Client.SearchContacts(filter, 0, 1);
            Assert.Equal(2, results.TotalHits);
            Assert.Equal(1005, results.Contacts.Single().ContactId);
            Assert.Equal(1006, service.Client.SearchContacts(filter, 1, 1).Contacts.Single().ContactId);

            var engineers = new ContactFilter();
            engineers.Department.Add("Engineering");
            // Graveyarded contacts are left out unless IncludeGraveyard is set: two Engineering
            // contacts are live and a third is graveyarded, giving 2 and then 3.
            Assert.Equal(2, new PartnerContactProvider(service.Client, null).SearchContacts(engineers, 0, 0).TotalHits);
            engineers.IncludeGraveyard = true;
            Assert.Equal(3, service.Client.SearchContacts(engineers, 0, 0).TotalHits);
        }
    }

    [Fact]
    public void UserContactProviderNamesOwnedContactsFromTheTokenSearch()
    {
        using (var service = new Service())
        {
            var filter = new ContactFilter { LastName = "White" };
            // Searched with Jane's login, the service returns the contact's own record, whose
            // company name is empty; only a search by token alone fills it from the company. The
            // user provider's result carries both Owned and the company name.
            Assert.Null(service.Client.SearchContacts(filter, 0, 10, Service.Jane).Contacts.Single().CompanyName);

            var contact = DataComHelper.CreateContactProvider(service.Client, Service.Jane).SearchContacts(filter, 0, 10).Contacts.Single();
            Assert.True(contact.Owned);
            Assert.Equal("Acme Corporation", contact.CompanyName);
        }
    }

    [Fact]
    public void BuyingDeductsPointsAndMarksTheContactOwned()
    {
        using (var service = new Service())
        {
            var provider = DataComHelper.CreateContactProvider(service.Client, Service.Jane);
            Assert.False(provider.GetContact(1001, false).Owned);
            Assert.True(provider.GetContact(1001, true).Owned);
            // Jane starts with 10 points, as AccountCallsCheckTheLogin shows, and buying 1001
            // costs one.
            Assert.Equal(9, service.Client.GetUser(Service.Jane).Points);
            Assert.Equal(2, service.Client.GetContacts(new long[] { 1001, 1003 }, true, Service.Jane).Count(x => x.Owned == true));
            // 1001 is now owned and 1003 was already Jane's, as the previous test shows, so
            // nothing is bought and the balance stays at 9.
            Assert.Equal(9, service.Client.GetUser(Service.Jane).Points);

            // John's points don't cover the purchase, so the service answers PURCHASE_LOW_POINTS
            // and the client raises it as DataComException.
            var error = Assert.Throws<DataComException>(() => service.Client.GetContact(1001, true, Service.John));
            Assert.Equal("PURCHASE_LOW_POINTS", error.Errors.Single().ErrorCode);
            // A contact provider made without a credential refuses to buy.
            Assert.Throws<InvalidOperationException>(() => DataComHelper.CreateContactProvider(service.Client).GetContact(1001, true));
        }
    }

    [Fact]
    public void PartnerBuyCarriesTheBuyerIdentity()
    {
        using (var service = new Service())
        {
            CMSContext.CurrentUser = new UserInfo { UserName = "editor" };
            var identity = DataComHelper.GetBuyerIdentityProvider().GetBuyerIdentity();
            Assert.True(new PartnerContactProvider(service.Client, identity).GetContact(1002, true).Owned);
            // The partner balance starts at 25, as AccountCallsCheckTheLogin shows, and this one
            // purchase takes it to 24.
            Assert.Equal(24, service.Client.GetCurrentPartner().Points);
            Assert.True(service.Client.GetPartnerContacts(new long[] { 1002 }, false, new BuyerIdentity("editor", "CorporateSite")).Single().Owned);
            // The service keys partner purchases by endOrgId and endUserId together, so the same
            // user name on another site is another buyer and does not own 1002.
            Assert.False(service.Client.GetPartnerContact(1002, false, new BuyerIdentity("editor", "IntranetSite")).Owned);
        }
    }

    [Fact]
    public void CompanyFinderFindsThroughEitherProvider()
    {
        using (var service = new Service())
        {
            CompanyFilter filter;
            var identity = DataComHelper.CreateCompanyIdentity(new AccountInfo { AccountName = "acme corporation" });
            // With the setting "true" the factory gives a CompanyProvider, whose company carries a
            // website; with "off" it gives another provider, whose company has none.
            SettingsHelper.AppSettings["CMSDataComCompanyApiEnabled"] = "true";
            var provider = DataComHelper.CreateCompanyProvider(service.Client, new DataComConfiguration());
            Assert.IsType<CompanyProvider>(provider);
            Assert.Equal("www.acme.example", DataComHelper.CreateCompanyFinder(provider).Find(identity, out filter).Website);
            Assert.Equal("acme corporation", filter.Name.Single());

            SettingsHelper.AppSettings["CMSDataComCompanyApiEnabled"] = "off";
            provider = DataComHelper.CreateCompanyProvider(service.Client, new DataComConfiguration());
            var company = DataComHelper.CreateCompanyFinder(provider).Find(identity, out filter);
            Assert.Equal("Acme Corporation", company.Name);
            Assert.Null(company.Website);
            Assert.Equal("Toronto", provider.GetCompany(502).City);
            // An account without a name finds nothing and leaves the filter null.
            Assert.Null(DataComHelper.CreateCompanyFinder(provider).Find(DataComHelper.CreateCompanyIdentity(new AccountInfo()), out filter));
            Assert.Null(filter);
        }
    }

    [Fact]
    public void CompanyStructureCountsContactsByDepartmentAndLevel()
    {
        using (var service = new Service())
        {
            var structure = service.Client.GetCompanyStructure(501);
            // Graveyarded contacts are not counted: company 501 has three live contacts, two of
            // them in Engineering and one at C-Level.
            Assert.Equal(3, structure.ContactCount);
            Assert.Equal(2, structure.Departments.Single(x => x.Name == "Engineering").ContactCount);
            Assert.Equal(1, structure.Levels.Single(x => x.Name == "C-Level").ContactCount);
        }
    }

    [Fact]
    public void AccountCallsCheckTheLogin()
    {
        using (var service = new Service())
        {
            Assert.True(service.Client.UserIsValid(Service.Jane));
            Assert.False(service.Client.UserIsValid(new System.Net.NetworkCredential("jane.doe@example.com", "wrong")));
            Assert.Equal(10, service.Client.GetUser(Service.Jane).Points);
            Assert.Equal(25, service.Client.GetCurrentPartner().Points);
            // The service refuses an unknown token with 403 TOKEN_FAIL, which the client raises as
            // DataComException.
            Assert.Throws<DataComException>(() => new DataComClient(new HttpResourceProvider(), "unknown-token").GetCurrentPartner());
        }
    }

    [Fact]
    public void PlanLimitIsTriedThreeTimesThenThrown()
    {
        // An allowance of 1 lets the first call through. Every later call is refused, because the
        // service checks the allowance before taking one off, and its plan-limit answer is plain
        // text rather than a JSON error list. The client's tries take at least about 1.9 seconds
        // before the error is thrown with the service's message.
        using (var service = new Service(data => data["tokens"][0]["allowance"] = 1))
        {
            service.Client.GetCurrentPartner();
            var watch = Stopwatch.StartNew();
            var error = Assert.Throws<DataComException>(() => service.Client.GetCurrentPartner());
            Assert.Equal("API plan limit exceeded", error.Message);
            Assert.InRange(watch.Elapsed.TotalSeconds, 1.9, 10);
        }
    }

    [Fact]
    public void ContactFinderNeedsASingleMatch()
    {
        using (var service = new Service())
        {
            var finder = DataComHelper.CreateContactFinder(DataComHelper.CreateContactProvider(service.Client));
            Assert.Equal(1002, finder.Find(new ContactIdentity { FirstName = "Bob" }).ContactId);
            Assert.Equal(1001, finder.Find(new ContactIdentity { FirstName = "Alice", LastName = "Smith" }).ContactId);
            // Alice alone matches more than one contact, among them 1001, 1005 and 1006, so the
            // finder gives null.
            Assert.Null(finder.Find(new ContactIdentity { FirstName = "Alice" }));
            // No contact matches, so the finder also gives null.
            Assert.Null(finder.Find(new ContactIdentity { LastName = "Nobody" }));

            // Data.com knows Carol White's company name only from her company.
            var carol = new ContactInfo { ContactFirstName = "Carol", ContactLastName = "White", ContactCompanyName = "Acme Corporation" };
            Assert.Equal(1003, finder.Find(DataComHelper.CreateContactIdentity(carol)).ContactId);
        }
    }

    [Fact]
    public void CreateClientIsRefusedWithoutALicence()
    {
        // The stub licence check refuses every feature, and CreateClient surfaces that as an
        // Exception carrying the feature-not-available resource key.
        var error = Assert.Throws<Exception>(() => DataComHelper.CreateClient());
        Assert.Contains("licenselimitation.featurenotavailable", error.Message);
    }
}
