/*
 * Tests the contact update automation: what UpdateContactCommand answers for a global contact and
 * under the licence check, how the workflow action reports that check, the mapping applied to a
 * contact found through the local Data.com replacement, and how AutomationHelper hands its static
 * calls to a replaceable helper object. The stub LicenseHelper refuses every feature, so the
 * mapping test calls the non-public UpdateContact by reflection rather than through Execute.
 */
using System;
using System.Net;
using System.Reflection;

using CMS.DataCom;
using CMS.DataCom.Automation;
using CMS.OnlineMarketing;
using CMS.SettingsProvider;
using CMS.WorkflowEngine;
using Xunit;

public class AutomationTests
{
    /// <summary>
    /// Replaces the update itself: it keeps the buyEnabled flag it receives and answers
    /// InsufficientCredit, so the test can see both the flag and that the call reached this object.
    /// </summary>
    private class RecordingHelper : AutomationHelper
    {
        public bool? BuyEnabled;

        protected override UpdateContactCommandResultEnum UpdateContactInternal(ContactInfo contact, bool buyEnabled, NetworkCredential credential)
        {
            BuyEnabled = buyEnabled;
            return UpdateContactCommandResultEnum.InsufficientCredit;
        }
    }

    [Fact]
    public void CommandAnswersGlobalContactsAndTheRefusedLicence()
    {
        var command = new UpdateContactCommand { Credential = Service.Jane };
        // Site ID 0 marks a global contact and gets ContactIsGlobal; sites 1 and 2 both reach the
        // stub licence check, which refuses every domain.
        Assert.Equal(UpdateContactCommandResultEnum.ContactIsGlobal, command.Execute(new ContactInfo { ContactSiteID = 0 }));
        Assert.Equal(UpdateContactCommandResultEnum.FeatureNotAvailable, command.Execute(new ContactInfo { ContactSiteID = 1 }));
        Assert.Equal(UpdateContactCommandResultEnum.FeatureNotAvailable, command.Execute(new ContactInfo { ContactSiteID = 2 }));
    }

    [Fact]
    public void ActionEndsInTheLicenceRefusal()
    {
        var step = new WorkflowStepInfo();
        new StepCredentialProvider(step).SetCredential(Service.Jane);
        var action = new UpdateContactAction { Contact = new ContactInfo { ContactSiteID = 1 }, ActionStep = step, Workflow = new WorkflowInfo() };

        // The refusal surfaces as a plain Exception whose message holds the feature-not-available
        // resource key, not as a result value.
        Assert.Contains("licenselimitation.featurenotavailable", Assert.Throws<Exception>(() => action.Execute()).Message);
    }

    [Fact]
    public void CommandAppliesTheMappingToAContactFoundInDataCom()
    {
        var entityInfo = DataComHelper.GetContactEntityInfo();
        var formInfo = DataComHelper.GetContactFormInfo();
        var mapping = new EntityMapping();
        mapping.Add(entityInfo.GetAttributeInfo("CompanyName"), formInfo.GetFormField("ContactCompanyName"));
        mapping.Add(entityInfo.GetAttributeInfo("Title"), formInfo.GetFormField("ContactJobTitle"));
        mapping.Add(entityInfo.GetAttributeInfo("Country"), formInfo.GetFormField("ContactCountryID"));
        // Stored under the per-site key form SiteName.KeyName, which GetConfiguration(1) below is
        // expected to read back.
        SettingsKeyProvider.SetValue("CorporateSite.CMSDataComContactMapping", new EntityMappingSerializer().SerializeEntityMapping(mapping));
        var contact = new ContactInfo { ContactSiteID = 1, ContactFirstName = "Bob", ContactLastName = "Jones" };

        using (var service = new Service())
        {
            var provider = DataComHelper.CreateContactProvider(service.Client, Service.Jane);
            var external = DataComHelper.CreateContactFinder(provider).Find(DataComHelper.CreateContactIdentity(contact));
            typeof(UpdateContactCommand).GetMethod("UpdateContact", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new UpdateContactCommand(), new object[] { contact, external, DataComHelper.GetConfiguration(1).GetContactMapping() });
        }

        Assert.Equal("Acme Corporation", contact.ContactCompanyName);
        Assert.Equal("Sales Manager", contact["ContactJobTitle"]);
        Assert.Equal(1, contact["ContactCountryID"]);
        // ContactStateID is set as well, although no attribute was mapped to it.
        Assert.Equal(1, contact["ContactStateID"]);
    }

    [Fact]
    public void HelperGoesThroughTheHelperObject()
    {
        var helper = new RecordingHelper();
        AutomationHelper.HelperObject = helper;
        try
        {
            Assert.Equal(UpdateContactCommandResultEnum.InsufficientCredit, AutomationHelper.UpdateContact(new ContactInfo(), Service.Jane));
            // The overload without a flag passes buyEnabled as false.
            Assert.False(helper.BuyEnabled);
        }
        finally
        {
            // Resetting in finally keeps the recording helper from leaking into other tests even
            // when an assertion fails.
            AutomationHelper.HelperObject = null;
        }

        // With the default helper back, the answer is ContactIsGlobal rather than the recording
        // helper's InsufficientCredit.
        Assert.Equal(UpdateContactCommandResultEnum.ContactIsGlobal, AutomationHelper.UpdateContact(new ContactInfo(), true, Service.Jane));
    }
}
