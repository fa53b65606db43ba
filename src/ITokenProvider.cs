namespace CMS.DataCom
{
    /// <summary>
    /// Provides the data.com API token.
    /// </summary>
    public interface ITokenProvider
    {
        /// <summary>
        /// Gets the data.com API token.
        /// </summary>
        string GetToken();
    }
}
