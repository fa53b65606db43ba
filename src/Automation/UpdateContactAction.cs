using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using CMS.OnlineMarketing;
using CMS.GlobalHelper;
using CMS.FormEngine;
using CMS.SiteProvider;
using CMS.SettingsProvider;
using System.Net;

namespace CMS.DataCom.Automation
{
    /// <summary>
    /// Represents a DataCom update contact action.
    /// </summary>
    public class UpdateContactAction : ContactAutomationAction
    {
        #region "Variables"

        /// <summary>
        /// Automation action event code name.
        /// </summary>
        private const string EVENT_CODE = "DataCom_UpdateContact";

        /// <summary>
        /// Built once per action instance by Credential, so the password is decrypted at most once.
        /// </summary>
        private NetworkCredential mCredential = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets whether contact should be bought if contact already exists in the DataCom contacts database and has not yet been bought by the current organisation.
        /// </summary>
        protected virtual bool BuyEnabled
        {
            get
            {
                // Defaults to false, so a step without the parameter never spends credit.
                return GetResolvedParameter<bool>("BuyEnabled", false);
            }
        }


        /// <summary>
        /// Gets access credentials to DataCOM account.
        /// </summary>
        protected virtual NetworkCredential Credential
        {
            get
            {
                // The stored password is encrypted; it is decrypted here and cached in mCredential
                // together with the user name.
                return mCredential ?? (
                    mCredential = new NetworkCredential()
                    {
                        UserName = GetResolvedParameter<string>("DataComUserName", ""),
                        Password = EncryptionHelper.DecryptData(GetResolvedParameter<string>("DataComPassword", ""))
                    }
                );
            }
        }

        #endregion


        #region "Public methods"

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute()
        {
            // Credentials are checked against the service before any contact work, so a wrong
            // login produces one error entry and no per-contact calls.
            if (!DataComCredentialsValid())
            {
                // The message formats step and workflow names, so it is only logged when both are
                // present; otherwise the failure is silent.
                if (ActionStep != null && Workflow != null)
                {
                    LogMessage(
                        "E",
                        EVENT_CODE,
                        string.Format(ResHelper.GetString("datacom.automation.error3"), ActionStep.StepDisplayName, Workflow.WorkflowDisplayName),
                        Contact
                    );
                }
                return;
            }

            if (Contact != null)
            {
                try
                {
                    UpdateContactCommandResultEnum result = AutomationHelper.UpdateContact(Contact, BuyEnabled, Credential);
                    // Every non-success result is logged against the contact instead of thrown, so
                    // the workflow carries on.
                    if (result != UpdateContactCommandResultEnum.Success)
                    {
                        // Log problem with the given contact
                        string eventType = "W";
                        // No single match is an expected outcome, so it is logged as information
                        // rather than a warning.
                        if (result == UpdateContactCommandResultEnum.SingleMatchNotFound)
                        {
                            eventType = "I";
                        }

                        string message = GetErrorMessage(result);
                        LogMessage(
                            eventType,
                            EVENT_CODE,
                            message,
                            Contact
                        );
                    }
                }
                catch (Exception ex)
                {
                    // The fallback text is used when the resource key has no translation.
                    string msg = ResHelper.GetAPIString("datacom.automation.error", "There was an error processing your request: {0}");
                    // Uses the short message when it exists or when the exception is a
                    // DataComException; the full ToString only covers other exceptions with an
                    // empty message.
                    string message = string.Format(msg,
                        !string.IsNullOrEmpty(ex.Message) || ex is DataComException
                            ? ex.Message
                            : ex.ToString()
                    );

                    // Log problem with the given contact
                    LogMessage(
                        "E",
                        EVENT_CODE,
                        message,
                        Contact
                    );
                }
            }
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// Gets error message from <paramref name="result" />.
        /// </summary>
        /// <param name="result">Result of <see cref="UpdateContactCommand.Execute(ContactInfo)" /> method.</param>
        private string GetErrorMessage(UpdateContactCommandResultEnum result)
        {
            // The enum member name becomes part of the resource key, e.g. InsufficientCredit gives
            // "datacom.automation.errors.InsufficientCredit".
            string resultName = Enum.GetName(result.GetType(), result);
            
            string key = string.Format("datacom.automation.errors.{0}", resultName);
            // Used when no localized text exists, so the result name is still visible in the log.
            string defaultValue = string.Format("Your request could not be completed [{0}].", resultName);

            return ResHelper.GetAPIString(key, defaultValue);
        }


        /// <summary>
        /// Called to verify that given DataCOM account credentials are valid.
        /// </summary>
        private bool DataComCredentialsValid()
        {
            // Each call creates a new client and makes a request, and Execute calls this on every
            // run.
            DataComClient client = DataComHelper.CreateClient();
            if (client.UserIsValid(Credential))
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
