using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a class exposing an error-related information from a failed data.com HTTP response.
    /// </summary>
    [Serializable]
    public sealed class DataComException : Exception
    {
        #region "Private Fields"

        private Error[] mErrors; 
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Gets the errors associated with this exception.
        /// </summary>
        /// <value>Errors</value>
        public IEnumerable<Error> Errors
        {
            get
            {
                return mErrors == null ? Enumerable.Empty<Error>() : mErrors.AsEnumerable();
            }
        } 

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Initializes a new instance of the <see cref="DataComException"/> class.
        /// </summary>
        public DataComException() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataComException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        public DataComException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataComException"/> class with a specified error message and
        /// inner exception reference.
        /// </summary>
        /// <param name="message">The error message</param>
        /// <param name="innerException">The inner exception</param>
        public DataComException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataComException"/> class with a specified error message and
        /// an <see cref="Errors"/> enumeration.
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        /// <param name="errors">Errors associated with the exception</param>
        public DataComException(string message, IEnumerable<Error> errors) : base(message)
        {
            mErrors = errors.ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataComException"/> class with a specified error message,
        /// an <see cref="Errors"/> enumeration and inner exception reference.
        /// </summary>
        /// <param name="message">The error message</param>
        /// <param name="errors">Errors associated with the exception</param>
        /// <param name="innerException">The inner exception</param>
        public DataComException(string message, IEnumerable<Error> errors, Exception innerException) : base(message, innerException)
        {
            mErrors = errors.ToArray();
        }
        #endregion

        #region "Serialization"

        private DataComException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info != null)
            {
                mErrors = (Error[])info.GetValue("mErrors", typeof(Error[]));
            }
        }

        /// <summary>
        /// See <see cref="Exception.GetObjectData"/> method.
        /// </summary>
        /// <param name="info">See <see cref="Exception.GetObjectData"/> method</param>
        /// <param name="context">See <see cref="Exception.GetObjectData"/> method</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("mErrors", mErrors); 
        } 
        #endregion
    }
}
