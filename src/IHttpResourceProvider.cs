namespace CMS.DataCom
{
    /// <summary>
    /// Represents an HTTP resource provider service.
    /// </summary>
    public interface IHttpResourceProvider
    {
        /// <summary>
        /// Gets data from resource located using the specified locator.
        /// </summary>
        HttpResource GetResource(string locator);
    }
}
