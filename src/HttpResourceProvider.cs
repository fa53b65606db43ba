using System;
using System.Net;
using System.Text;
using System.Threading;

using CMS.IO;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an HTTP resource provider service.
    /// </summary>
    public sealed class HttpResourceProvider : IHttpResourceProvider
    {
        #region Public properties
        
        /// <summary>
        /// Gets or sets the timeout of HTTP request.
        /// </summary>
        public TimeSpan Timeout
        {
            get { return mTimeout; }
            set { mTimeout = value; }
        }
        
        #endregion
        
        #region IHttpResourceProvider interface members
        
        /// <summary>
        /// Gets data from resource located using the specified locator.
        /// </summary>
        /// <param name="locator">An URI pointing to a HTTP resource</param>
        /// <returns>
        /// An <see cref="HttpResource"/> object.
        /// </returns>
        public HttpResource GetResource(string locator)
        {
            // At most three attempts, one second apart; only server protocol violations and
            // service exceptions are retried, and the last failure is rethrown.
            for (int attempt = 1; attempt <= mMaxRequestCount; attempt++)
            {
                HttpResource resource;

                try
                {
                    resource = ExecuteGetResource(locator);
                }
                catch (WebException ex)
                {
                    // Other web errors, such as timeouts, are rethrown at once without retrying.
                    if (ex.Status != WebExceptionStatus.ServerProtocolViolation || attempt == mMaxRequestCount)
                    {
                        throw;
                    }

                    Thread.Sleep(mRequestExceptionDelay);
                    continue;
                }
                catch (DataComException)
                {
                    if (attempt == mMaxRequestCount)
                    {
                        throw;
                    }

                    Thread.Sleep(mRequestExceptionDelay);
                    continue;
                }

                return resource;
            }

            // Every path through the loop returns or throws, so this line is never reached.
            throw new Exception("[HttpResourceProvider.GetResource]: Unreachable code reached.");
        }
        
        #endregion
        
        #region Private methods
        
        /// <summary>
        /// Gets data from the resource located using the specified locator.
        /// </summary>
        /// <param name="locator">An URI pointing to a HTTP resource</param>
        /// <returns>An <see cref="HttpResource"/> object</returns>
        private HttpResource ExecuteGetResource(string locator)
        {
            HttpWebRequest request = WebRequest.Create(locator) as HttpWebRequest;
            // Zero or negative leaves the request's default timeout in place.
            if (mTimeout > TimeSpan.Zero)
            {
                // Total milliseconds are cast to int, so spans longer than about 24.8 days
                // overflow.
                request.Timeout = (int)mTimeout.TotalMilliseconds;
            }
            
            try
            {
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                return CreateResourceFromResponse(response);
            }
            catch (WebException ex)
            {
                // The DataCom http service uses the HTTP status to signalize the errors
                // Some errors (e.g. forbidden access due exceeded plan limit), returns an incorrect content type, which throws an WebExceptionStatus.ProtocolError exception
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    // Protocol errors carry an HTTP error status; the response is still read and
                    // returned so callers see the status and body, not an exception.
                    HttpResource resource = CreateResourceFromResponse(ex.Response as HttpWebResponse);
                    // Only this exact body text becomes a service exception, which the caller
                    // retries.
                    if (resource.Content == "API plan limit exceeded")
                    {
                        throw new DataComException(resource.Content, ex);
                    }
                    return resource;
                }
                
                // Another web error appeared (e.g. connection timeout)
                throw;
            }
        }
        
        /// <summary>
        /// Reads a response object and creates a <see cref="HttpResource"/> object.
        /// </summary>
        /// <param name="response">A web response</param>
        /// <returns>
        /// An <see cref="HttpResource"/> object.
        /// </returns>
        private HttpResource CreateResourceFromResponse(HttpWebResponse response)
        {
            string responseContent = string.Empty;
            try
            {
                // Disposing the wrapper closes the response stream.
                using (Stream receiveStream = StreamWrapper.New(response.GetResponseStream()))
                {
                    if (receiveStream != null)
                    {
                        responseContent = StreamReader.New(GeneralStream.New(receiveStream), Encoding.UTF8).ReadToEnd();
                    }
                }
            }
            // Response stream empty exception
            catch (ProtocolViolationException)
            {
                // An empty body gives empty content; the status code is still kept.
                responseContent = string.Empty;
            }
            
            return new HttpResource(responseContent, response.StatusCode);
        }
        
        #endregion
        
        #region Private fields
        
        private TimeSpan mTimeout = TimeSpan.Zero;

        private readonly TimeSpan mRequestExceptionDelay = TimeSpan.FromSeconds(1);
        private const int mMaxRequestCount = 3;
        
        #endregion
    }
}
