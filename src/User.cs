using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
   /// <summary>
   /// Gathers all needed details about the current token (user).
   /// </summary>
   [DataContract( Name = "com.jigsaw.api.searchget.model.UserInfo" )]
   public class User
   {
      /// <summary>
      /// Gets or sets the points.
      /// </summary>
      /// <value>
      /// The points.
      /// </value>
      [DataMember( Name = "points" )]
      public long Points
      {
         // Binds to "points"; it reads as zero if the member is absent.
         get;
         set;
      }
      /// <summary>
      /// The link to buy points.
      /// </summary>
      [DataMember( Name = "purchasePointsUrl" )]
      public string PurchasePointsUrl
      {
         // This is a link supplied by the service and is stored as sent.
         get;
         set;
      }
   }
}
