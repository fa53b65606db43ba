/*
 * Stores a Data.com-to-contact field mapping in the settings of site 1, then prints the contact
 * mapping that the site's DataCom configuration reports. Next it saves a new contact of that site
 * and runs the contact update action on it. The action gets a workflow step that has buying turned
 * on and holds a stored credential. The mapping is written before the configuration is read. Any
 * exception from the action is caught and its message printed, and the action's log is printed
 * after that in either case.
 */
using System;
using System.Net;

using CMS.DataCom;
using CMS.DataCom.Automation;
using CMS.OnlineMarketing;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.WorkflowEngine;

/// <summary>
/// Does the host's part: stores a contact mapping for a site, as its settings page does, then runs the
/// "update contact from Data.com" action for a contact of that site, as its automation engine does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var site = SiteInfoProvider.GetSiteInfo(1);
        var formInfo = DataComHelper.GetContactFormInfo();
        var entityInfo = DataComHelper.GetContactEntityInfo();
        var mapping = new EntityMapping();
        mapping.Add(entityInfo.GetAttributeInfo("FirstName"), formInfo.GetFormField("ContactFirstName"));
        mapping.Add(entityInfo.GetAttributeInfo("LastName"), formInfo.GetFormField("ContactLastName"));
        mapping.Add(entityInfo.GetAttributeInfo("CompanyName"), formInfo.GetFormField("ContactCompanyName"));
        mapping.Add(entityInfo.GetAttributeInfo("Title"), formInfo.GetFormField("ContactJobTitle"));
        mapping.Add(entityInfo.GetAttributeInfo("City"), formInfo.GetFormField("ContactCity"));
        mapping.Add(entityInfo.GetAttributeInfo("Country"), formInfo.GetFormField("ContactCountryID"));
        // The mapping goes in as serialized text under a key that starts with the site's code
        // name, so the setting belongs to that one site.
        SettingsKeyProvider.SetValue(site.SiteName + ".CMSDataComContactMapping", new EntityMappingSerializer().SerializeEntityMapping(mapping));

        Console.WriteLine("Contact mapping of " + site.SiteName + ":");
        foreach (var item in DataComHelper.GetConfiguration(site.SiteID).GetContactMapping().Items)
        {
            Console.WriteLine("  {0} -> {1}", item.EntityAttributeName, item.FormFieldName);
        }

        var contact = new ContactInfo { ContactSiteID = site.SiteID, ContactFirstName = "Alice", ContactLastName = "Smith" };
        // The contact is saved before the action is built around it, and its ContactID is printed
        // once the action has run.
        ContactInfoProvider.SetContactInfo(contact);
        var step = new WorkflowStepInfo { StepDisplayName = "Update from Data.com" };
        // The buy switch and the credential below are both attached to this step, and the step is
        // the only one the action is given.
        step.StepActionParameters.SetValue("BuyEnabled", true);
        new StepCredentialProvider(step).SetCredential(new NetworkCredential("jane.doe@example.com", "jane-secret"));

        var action = new UpdateContactAction { Contact = contact, ActionStep = step, Workflow = new WorkflowInfo { WorkflowDisplayName = "Enrich new contacts" } };
        try
        {
            action.Execute();
            Console.WriteLine("The action ran for contact " + contact.ContactID + ".");
        }
        catch (Exception ex)
        {
            Console.WriteLine("The action threw: " + ex.Message);
        }

        // This sits after the try block, so entries logged before a failure are printed as well as
        // those of a full run.
        action.Log.ForEach(x => Console.WriteLine("Logged: " + x));
    }
}
