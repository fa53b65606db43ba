/*
 * Data contract for one level entry, read from the name, contact_count and url members. A missing
 * contact count stays null.
 */
using System.Runtime.Serialization;

namespace CMS.DataCom
{
   [DataContract]
   public class Level
   {
      [DataMember( Name = "name" )]
      public string Name
      {
         get;
         set;
      }

      [DataMember( Name = "contact_count" )]
      public int? ContactCount
      {
         get;
         set;
      }
      [DataMember( Name = "url" )]
      public string Url
      {
         get;
         set;
      }

   }
}
