using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
   /// <summary>
   /// The contact search result
   /// </summary>
   [DataContract( Name = "com.jigsaw.api.searchget.model.SearchContactResult" )]
   public class ContactSearchResults
   {
      /// <summary>
      /// Gets or sets the total hits.
      /// </summary>
      /// <value>
      /// The total hits.
      /// </value>
      [DataMember( Name = "totalHits" )]
      public long TotalHits
      {
         // This is the service-reported hit count and may be larger than Contacts.Count.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the contacts.
      /// </summary>
      /// <value>
      /// The contacts.
      /// </value>
      [DataMember( Name = "contacts" )]
      public List<Contact> Contacts
      {
         // Null if the response lacks "contacts".
         get;
         set;
      }
   }
}
