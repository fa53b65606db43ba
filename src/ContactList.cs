using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
   /// <summary>
   /// Represents a contact list.
   /// </summary>
   [DataContract( Name = "com.jigsaw.api.searchget.model.ContactList" )]
   public class ContactList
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
         // This is the total match count reported by the service, which can exceed the number of
         // entries in Contacts.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the point balance.
      /// </summary>
      /// <value>
      /// The point balance.
      /// </value>
      [DataMember( Name = "pointBalance" )]
      public long? PointBalance
      {
         // Nullable because the service may omit the balance.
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
         // Null when the service sends no "contacts" member, so callers must check before
         // enumerating.
         get;
         set;
      }
   }
}
