using System.Net;

namespace CMS.DataCom
{
    /// <summary>
    /// Provides a stored data.com user credential.
    /// </summary>
    public interface ICredentialProvider
    {
        /// <summary>
        /// Gets the stored credential, or null.
        /// </summary>
        NetworkCredential GetCredential();

        /// <summary>
        /// Stores the specified credential.
        /// </summary>
        void SetCredential(NetworkCredential credential);
    }
}
