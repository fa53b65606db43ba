using System.Net;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an HTTP resource object.
    /// </summary>
    public sealed class HttpResource
    {
        /// <summary>
        /// Gets content of response.
        /// </summary>
        public string Content
        {
            // For protocol errors this holds the error body, so check StatusCode before using it
            // as data.
            get { return mContent; }
        }
        
        /// <summary>
        /// Gets status code of response.
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get { return mStatusCode; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpResource"/> class with the specified content and status.
        /// </summary>
        /// <param name="content">The resource content</param>
        /// <param name="statusCode">The resource status</param>
        public HttpResource(string content, HttpStatusCode statusCode)
        {
            mContent = content;
            mStatusCode = statusCode;
        }
        
        #region Private fields
        
        private string mContent = null;
        /// <summary>
        /// Initialized to OK, but the constructor always overwrites it.
        /// </summary>
        private HttpStatusCode mStatusCode = HttpStatusCode.OK;
        
        #endregion
    }
}
