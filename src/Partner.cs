using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
   /// <summary>
   /// Gathers all needed details about the current token (partner).
   /// </summary>
   [DataContract( Name = "com.jigsaw.api.searchget.model.PartnerInfo" )]
   public class Partner
   {
      /// <summary>
      /// Gets or sets the points.
      /// </summary>
      /// <value>
      /// The points.
      /// </value>
      [DataMember( Name = "pointBalance" )]
      public long Points
      {
         // Binds to "pointBalance", unlike User.Points, which binds to "points".
         get;
         set;
      }
   }
}
