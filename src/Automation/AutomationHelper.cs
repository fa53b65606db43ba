using System.Linq;

using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.OnlineMarketing;
using System.Net;

namespace CMS.DataCom.Automation
{
    /// <summary>
    /// Represents a DataCom helper.
    /// </summary>
    public class AutomationHelper : AbstractHelper
    {
        #region "Variables"

        /// <summary>
        /// Name of the automation action updating contacts from DataCom.
        /// </summary>
        private const string UPDATE_DATACOM_ACTION = "Update_from_DataCom";

        /// <summary>
        /// Cached instance behind HelperObject; loaded lazily on first read and replaceable through
        /// the setter, so a derived helper can take over every static call.
        /// </summary>
        private static AutomationHelper mHelperObject;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets the helper object used by static methods.
        /// </summary>
        public static AutomationHelper HelperObject
        {
            get
            {
                // The null check is not synchronized, so two threads reading at once may each load
                // a helper; the last assignment wins.
                if (mHelperObject == null)
                {
                    mHelperObject = LoadHelper<AutomationHelper>(null);
                }

                return mHelperObject;
            }
            set
            {
                // Assigning null makes the next read load the helper again.
                mHelperObject = value;
            }
        }

        #endregion


        #region "Helper methods"

        /// <summary>
        /// Updates specified contact with <see href="http://www.datacom.com/HELP/TI/SpecificInfo/IP/Buying/Mapping_events_and_workflows.htm">Enrich Contact</see> API.
        /// </summary>
        /// <param name="contact">Contact to update.</param>
        /// <param name="credential">User login credential for the DataCom contacts service.</param>
        /// <returns>Command execution result.</returns>
        public static UpdateContactCommandResultEnum UpdateContact(ContactInfo contact, NetworkCredential credential)
        {
            // The single-contact overload never buys; it only enriches from data the organisation
            // can already read.
            return UpdateContact(contact, false, credential);
        }


        /// <summary>
        /// Updates specified contact with <see href="http://www.datacom.com/HELP/TI/SpecificInfo/IP/Buying/Automation.htm">Automatically Enriched Contact</see> API.
        /// </summary>
        /// <param name="contact">Contact to update.</param>
        /// <param name="buyEnabled">Whether contact should be bought if contact already exists in the DataCom contacts database and has not yet been bought by the current organisation.</param>
        /// <param name="credential">User login credential for the DataCom contacts service.</param>
        /// <returns>Command execution result.</returns>
        public static UpdateContactCommandResultEnum UpdateContact(ContactInfo contact, bool buyEnabled, NetworkCredential credential)
        {
            // Static entry points route through the instance so UpdateContactInternal can be
            // overridden.
            return HelperObject.UpdateContactInternal(contact, buyEnabled, credential);
        }


        /// <summary>
        /// Updates specified contact with <see href="http://www.datacom.com/HELP/TI/SpecificInfo/IP/Buying/Automation.htm">Automatically Enriched Contact</see> API.
        /// </summary>
        /// <param name="contact">Contact to update.</param>
        /// <param name="buyEnabled">Whether contact should be bought if contact already exists in the DataCom contacts database and has not yet been bought by the current organisation.</param>
        /// <param name="credential">User login credential for the DataCom contacts service.</param>
        /// <returns>Command execution result.</returns>
        protected virtual UpdateContactCommandResultEnum UpdateContactInternal(ContactInfo contact, bool buyEnabled, NetworkCredential credential)
        {
            // A fresh command per call keeps BuyEnabled and Credential from leaking between
            // contacts.
            UpdateContactCommand command = new UpdateContactCommand();
            command.BuyEnabled = buyEnabled;
            command.Credential = credential;

            return command.Execute(contact);
        }

        #endregion
    }
}
