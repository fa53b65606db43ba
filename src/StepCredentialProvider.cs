using System;
using System.Net;

using CMS.GlobalHelper;
using CMS.WorkflowEngine;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an <see cref="ICredentialProvider"/> implementation that provides a Data.com credential given
    /// a workflow step.
    /// </summary>
    public class StepCredentialProvider : ICredentialProvider
    {
        #region "Private Constants"

        private const string DATACOMUSERNAME = "DataComUserName";
        private const string DATACOMPASSWORD = "DataComPassword"; 
        #endregion

        #region "Private Fields"

        private readonly WorkflowStepInfo mStepInfo; 
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Initializes a new instance of the <see cref="StepCredentialProvider"/> class.
        /// </summary>
        /// <param name="stepInfo">The hosting workflow step instance</param>
        public StepCredentialProvider(WorkflowStepInfo stepInfo)
        {
            if (stepInfo == null)
            {
                throw new ArgumentNullException("stepInfo");
            }

            mStepInfo = stepInfo;
        }

        /// <summary>
        /// Gets the credentials stored in the workflow step instance.
        /// </summary>
        /// <returns>The credentials stored in the workflow step instance</returns>
        public NetworkCredential GetCredential()
        {
            var userName = ValidationHelper.GetString(mStepInfo.StepActionParameters.GetValue(DATACOMUSERNAME), "");
            var password = EncryptionHelper.DecryptData(ValidationHelper.GetString(mStepInfo.StepActionParameters.GetValue(DATACOMPASSWORD), ""));
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                return null;
            }

            return new NetworkCredential
                {
                    UserName = userName,
                    Password = password
                };
        }

        /// <summary>
        /// Sets the credentials in the workflow step instance such that they are persisted in the database.
        /// </summary>
        /// <param name="credential">The credentials to store in the instance</param>
        public void SetCredential(NetworkCredential credential)
        {
            if (credential == null)
            {
                throw new ArgumentNullException("credential");
            }

            mStepInfo.StepActionParameters.SetValue(DATACOMUSERNAME, credential.UserName);
            mStepInfo.StepActionParameters.SetValue(DATACOMPASSWORD, EncryptionHelper.EncryptData(credential.Password));
            WorkflowStepInfoProvider.SetWorkflowStepInfo(mStepInfo);
        } 
        #endregion
    }
}
