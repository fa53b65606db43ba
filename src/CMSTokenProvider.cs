/*
 * Supplies the data.com API token by decrypting a stored encrypted value with EncryptionHelper.
 */
using CMS.GlobalHelper;

namespace CMS.DataCom
{
    class CMSTokenProvider : ITokenProvider
    {
        public string GetToken()
        {
            return EncryptionHelper.DecryptData("ENCRYPTED_API_TOKEN_PLACEHOLDER");
        }
    }
}
