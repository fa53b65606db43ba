using System;
using System.Net;

using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an <see cref="ICredentialProvider"/> implementation that composes a user credential given a back-end
    /// user account.
    /// </summary>
    public class UserCredentialProvider : ICredentialProvider
    {
        #region "Private Fields"

        private readonly UserInfo mUserInfo; 
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="UserCredentialProvider"/> class.
        /// </summary>
        /// <param name="user">The user instance</param>
        public UserCredentialProvider(UserInfo user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            mUserInfo = user;
        }

        /// <summary>
        /// Gets the credentials stored in the user instance.
        /// </summary>
        /// <returns>The credentials stored in the user instance</returns>
        public NetworkCredential GetCredential()
        {
            var settings = mUserInfo.UserSettings;
            if (!String.IsNullOrEmpty(settings.UserDataComUser) && !String.IsNullOrEmpty(settings.UserDataComPassword))
            {
                return new NetworkCredential(mUserInfo.UserSettings.UserDataComUser, mUserInfo.UserSettings.UserDataComPassword);
            }

            return null;
        }

        /// <summary>
        /// Sets the credentials in the user instance such that they are persisted in the database.
        /// </summary>
        /// <param name="credential">The credentials to store in the instance</param>
        public void SetCredential(NetworkCredential credential)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }

            var settings = mUserInfo.UserSettings;
            settings.UserDataComUser = credential.UserName;
            settings.UserDataComPassword = credential.Password;
            UserInfoProvider.SetUserInfo(mUserInfo);
        } 
        #endregion
    }
}
