/*
 * Checks how a contact identity for a service lookup is built and how credential providers keep a
 * login. Generated last names such as "Anonymous - 2012" or "Merged contact - …" and an empty
 * email become null. The company name comes from the contact's own company name when set;
 * otherwise from the account where the contact is primary, then the one where it is secondary,
 * ahead of an account with no role.
 */
using System.Net;

using CMS.DataCom;
using CMS.OnlineMarketing;
using CMS.SiteProvider;
using CMS.WorkflowEngine;
using Xunit;

public class IdentityTests
{
    [Fact]
    public void ContactIdentitySkipsGeneratedLastNamesAndTakesTheChosenAccount()
    {
        var contact = new ContactInfo { ContactID = 10, ContactFirstName = "Alice", ContactLastName = "Anonymous - 2012", ContactEmail = "" };
        contact.Accounts.Add(new AccountInfo { AccountID = 1, AccountName = "First" });
        contact.Accounts.Add(new AccountInfo { AccountID = 3, AccountName = "Secondary", AccountSecondaryContactID = 10 });
        contact.Accounts.Add(new AccountInfo { AccountID = 2, AccountName = "Primary", AccountPrimaryContactID = 10 });

        var identity = DataComHelper.CreateContactIdentity(contact);
        Assert.Equal("Alice", identity.FirstName);
        Assert.Null(identity.LastName);
        Assert.Null(identity.Email);
        Assert.Equal("Primary", identity.CompanyName);

        // Index 2 is the third account added, the primary one, which leaves the secondary account
        // to be chosen over the first.
        contact.Accounts.RemoveAt(2);
        contact.ContactLastName = "Merged contact - Alice";
        Assert.Equal("Secondary", DataComHelper.CreateContactIdentity(contact).CompanyName);
        Assert.Null(DataComHelper.CreateContactIdentity(contact).LastName);

        contact.ContactCompanyName = "Own Company";
        contact.ContactLastName = "Smith";
        Assert.Equal("Own Company", DataComHelper.CreateContactIdentity(contact).CompanyName);
        Assert.Equal("Smith", DataComHelper.CreateContactIdentity(contact).LastName);
    }

    [Fact]
    public void CredentialProvidersStoreAndGiveBackTheCredential()
    {
        var user = new UserInfo { UserName = "editor" };
        // A new provider over the same user or step reads what an earlier provider set, so the
        // credential lives on that object, not in the provider.
        Assert.Null(new UserCredentialProvider(user).GetCredential());
        new UserCredentialProvider(user).SetCredential(new NetworkCredential("jane.doe@example.com", "jane-secret"));
        var credential = new UserCredentialProvider(user).GetCredential();
        Assert.Equal("jane.doe@example.com", credential.UserName);
        Assert.Equal("jane-secret", credential.Password);

        var step = new WorkflowStepInfo();
        Assert.Null(new StepCredentialProvider(step).GetCredential());
        new StepCredentialProvider(step).SetCredential(new NetworkCredential("jane.doe@example.com", "jane-secret"));
        // The step keeps the password under DataComPassword in a form other than the plain string,
        // yet GetCredential gives the plain password back.
        Assert.NotEqual("jane-secret", step.StepActionParameters.GetValue("DataComPassword"));
        Assert.Equal("jane-secret", new StepCredentialProvider(step).GetCredential().Password);
    }
}
