using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
   /// <summary>
   /// Contains Error Message.
   /// </summary>
   [DataContract( Name = "com.jigsaw.api.model.ApiError" )]
   [Serializable]
   public class Error
   {
      /// <summary>
      /// Http status Code
      /// </summary>
      [DataMember( Name = "httpStatusCode" )]
      public int HttpStatusCode
      {
         // A non-nullable int, so it reads as zero when the member is absent.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the error code.
      /// </summary>
      /// <value>
      /// The error code.
      /// </value>
      [DataMember( Name = "errorCode" )]
      public string ErrorCode
      {
         // This is the service's error code text, kept as sent.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the error message.
      /// </summary>
      /// <value>
      /// The error message.
      /// </value>
      [DataMember( Name = "errorMsg" )]
      public string ErrorMessage
      {
         get;
         set;
      }
   }
}
