// Plain stand-in for the host CMS: contacts, accounts and the automation action base (CMS.OnlineMarketing).
using System.Collections.Generic;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.WorkflowEngine;

namespace CMS.OnlineMarketing
{
    public class ContactInfo : DataContainer
    {
        public int ContactID
        {
            get { return ValidationHelper.GetInteger(GetValue("ContactID"), 0); }
            set { SetValue("ContactID", value); }
        }

        public int ContactSiteID
        {
            get { return ValidationHelper.GetInteger(GetValue("ContactSiteID"), 0); }
            set { SetValue("ContactSiteID", value); }
        }

        public string ContactFirstName
        {
            get { return ValidationHelper.GetString(GetValue("ContactFirstName"), ""); }
            set { SetValue("ContactFirstName", value); }
        }

        public string ContactLastName
        {
            get { return ValidationHelper.GetString(GetValue("ContactLastName"), ""); }
            set { SetValue("ContactLastName", value); }
        }

        public string ContactEmail
        {
            get { return ValidationHelper.GetString(GetValue("ContactEmail"), ""); }
            set { SetValue("ContactEmail", value); }
        }

        public string ContactCompanyName
        {
            get { return ValidationHelper.GetString(GetValue("ContactCompanyName"), ""); }
            set { SetValue("ContactCompanyName", value); }
        }

        /// <summary>
        /// The accounts the contact belongs to.
        /// </summary>
        public List<AccountInfo> Accounts { get; } = new List<AccountInfo>();
    }

    public class AccountInfo : DataContainer
    {
        public int AccountID
        {
            get { return ValidationHelper.GetInteger(GetValue("AccountID"), 0); }
            set { SetValue("AccountID", value); }
        }

        public string AccountName
        {
            get { return ValidationHelper.GetString(GetValue("AccountName"), ""); }
            set { SetValue("AccountName", value); }
        }

        public int AccountPrimaryContactID
        {
            get { return ValidationHelper.GetInteger(GetValue("AccountPrimaryContactID"), 0); }
            set { SetValue("AccountPrimaryContactID", value); }
        }

        public int AccountSecondaryContactID
        {
            get { return ValidationHelper.GetInteger(GetValue("AccountSecondaryContactID"), 0); }
            set { SetValue("AccountSecondaryContactID", value); }
        }
    }

    /// <summary>
    /// The contact store; a new contact gets the next ID.
    /// </summary>
    public static class ContactInfoProvider
    {
        private static readonly List<ContactInfo> mContacts = new List<ContactInfo>();

        /// <summary>
        /// This stub keeps contacts only in an in-memory list that lasts as long as the process,
        /// unlike the CMS, which saves them to its database.
        /// </summary>
        public static void SetContactInfo(ContactInfo contact)
        {
            CMSData.Save(mContacts, contact, x => contact.ContactID = x);
        }
    }

    /// <summary>
    /// The account store; a new account gets the next ID.
    /// </summary>
    public static class AccountInfoProvider
    {
        private static readonly List<AccountInfo> mAccounts = new List<AccountInfo>();

        /// <summary>
        /// Accounts, like contacts, stay in an in-memory list here rather than going to the CMS
        /// database.
        /// </summary>
        public static void SetAccountInfo(AccountInfo account)
        {
            CMSData.Save(mAccounts, account, x => account.AccountID = x);
        }
    }

    public static class ContactHelper
    {
        /// <summary>
        /// Gets the site ID of a contact or account.
        /// </summary>
        public static int ObjectSiteID(object obj)
        {
            var data = (IDataContainer)obj;
            return ValidationHelper.GetInteger(data.GetValue(obj is AccountInfo ? "AccountSiteID" : "ContactSiteID"), 0);
        }
    }

    /// <summary>
    /// Base of the marketing-automation actions: the engine sets the contact, step and workflow, then calls Execute.
    /// </summary>
    public abstract class ContactAutomationAction
    {
        public ContactInfo Contact { get; set; }

        public WorkflowStepInfo ActionStep { get; set; }

        public WorkflowInfo Workflow { get; set; }

        /// <summary>
        /// Messages logged by the action, as "type code: message".
        /// </summary>
        public List<string> Log { get; } = new List<string>();

        public abstract void Execute();

        protected T GetResolvedParameter<T>(string name, T defaultValue)
        {
            return ActionStep == null ? defaultValue : ValidationHelper.GetValue(ActionStep.StepActionParameters.GetValue(name), defaultValue);
        }

        /// <summary>
        /// This stub ignores the contact argument and only appends the text to Log, unlike the CMS,
        /// which writes the message to its event log.
        /// </summary>
        protected void LogMessage(string eventType, string eventCode, string message, ContactInfo contact)
        {
            Log.Add(string.Format("{0} {1}: {2}", eventType, eventCode, message));
        }
    }
}
