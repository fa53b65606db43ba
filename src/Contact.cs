using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Linq;

namespace CMS.DataCom
{
   /// <summary>
   /// Represents a contact from a contact list or from a purchased list containing all
   /// contact's details
   /// </summary>
   [DataContract(Name = "com.jigsaw.api.searchget.model.Contact")]
   [Serializable]
   public class Contact
   {
      /// <summary>
      /// Maps the service's "contactId" member. It is a non-nullable long, so a missing member
      /// leaves it at zero.
      /// </summary>
      [DataMember(Name = "contactId")]
      [Display("{$datacom.contact.contactid$}")]
      public long ContactId
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the company's identifier.
      /// </summary>
      /// <value>
      /// The company's identifier.
      /// </value>
      [DataMember(Name = "companyId")]
      [Display("{$datacom.contact.companyid$}")]
      public long? CompanyId
      {
         // Nullable so that a contact without a company stays distinguishable from company zero.
         get;
         set;
      }

      /// <summary>
      /// Maps the service's "contactSales" member. It is null when the service omits it.
      /// </summary>
      [DataMember(Name = "contactSales")]
      [Display("{$datacom.contact.contactsalecount$}")]
      public long? ContactSaleCount
      {
         get;
         set;
      }
      [DataMember(Name = "title")]
      [Display("{$datacom.contact.title$}")]
      public string Title
      {
         get;
         set;
      }
      [DataMember(Name = "companyName")]
      [Display("{$datacom.contact.companyname$}")]
      public string CompanyName
      {
         get;
         set;
      }
      /// <summary>
      /// The raw "updatedDate" text is kept as a public field and is parsed only on read. MergeWith
      /// copies it through its field pass, not its property pass.
      /// </summary>
      [DataMember(Name = "updatedDate")]
      public string lastModificationDateTimeText;
      /// <summary>
      /// Gets the last modification date and time.
      /// </summary>
      /// <value>
      /// The last modification date and time.
      /// </value>
      [Display("{$datacom.contact.lastmodificationdatetime$}")]
      public DateTime? LastModificationDateTime
      {
         get
         {
            // A null or empty text yields null rather than a parse failure, so a contact without
            // an update date still reads cleanly.
            if (String.IsNullOrEmpty(lastModificationDateTimeText ))
            {
               return null;
            }
            // The text is parsed again on every read. A malformed value surfaces here, not during
            // deserialization.
            return DateTimeParser.Parse(lastModificationDateTimeText);
         }
      }
      /// <summary>
      /// Gets a value indicating whether this contact is graveyarded.
      /// </summary>
      /// <value>
      /// <c>true</c> if graveyarded; otherwise, <c>false</c>.
      /// </value>
      [DataMember(Name = "graveyardStatus")]
      [Display("{$datacom.contact.graveyarded$}")]
      public bool? Graveyarded
      {
         // Maps "graveyardStatus". It stays null when the service omits it, so the boolean mapper
         // then produces no form value.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the given name
      /// </summary>
      /// <value>
      /// The given name
      /// </value>
      [DataMember(Name = "firstname")]
      [Display("{$datacom.contact.firstname$}")]
      public string FirstName
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the family name.
      /// </summary>
      /// <value>
      /// The family name.
      /// </value>
      [DataMember(Name = "lastname")]
      [Display("{$datacom.contact.lastname$}")]
      public string LastName
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the city.
      /// </summary>
      /// <value>
      /// The city.
      /// </value>
      [DataMember(Name = "city")]
      [Display("{$datacom.contact.city$}")]
      public string City
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the state
      /// </summary>
      [DataMember(Name = "state")]
      [Display("{$datacom.contact.state$}")]
      public string State
      {
         get;
         set;
      }
      /// <summary>
      /// Country and State are read together by the country mapper when a country mapper is built
      /// for this type.
      /// </summary>
      [DataMember(Name = "country")]
      [Display("{$datacom.contact.country$}")]
      public string Country
      {
         get;
         set;
      }
      [DataMember(Name = "zip")]
      [Display("{$datacom.contact.zip$}")]
      public string ZipCode
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the contact page url.
      /// </summary>
      /// <value>
      /// The contact page url.
      /// </value>
      [DataMember(Name="contactUrl")]
      [Display("{$datacom.contact.contacturl$}")]
      public string ContactUrl
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the contact's SEO url to the Jigsaw website.
      /// </summary>
      /// <value>
      /// The SEO contact url.
      /// </value>
      [DataMember(Name = "seoContactUrl")]
      [Display("{$datacom.contact.seocontacturl$}")]
      public string SeoContactUrl
      {
         get;
         set;
      }
      [DataMember(Name = "areaCode")]
      [Display("{$datacom.contact.areacode$}")]
      public string AreaCode
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the phone.
      /// </summary>
      /// <value>
      /// The phone.
      /// </value>
      [DataMember(Name = "phone")]
      [Display("{$datacom.contact.phone$}")]
      public string Phone
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the email.
      /// </summary>
      /// <value>
      /// The email.
      /// </value>
      [DataMember(Name = "email")]
      [Display("{$datacom.contact.email$}")]
      public string Email
      {
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the address.
      /// </summary>
      /// <value>
      /// The address.
      /// </value>
      [DataMember(Name = "address")]
      [Display("{$datacom.contact.address$}")]
      public string Address
      {
         get;
         set;
      }
      /// <summary>
      /// Null when the service leaves out "owned", which lets MergeWith fill it from another
      /// record.
      /// </summary>
      [DataMember(Name ="owned")]
      [Display("{$datacom.contact.owned$}")]
      public bool? Owned
      {
         get;
         set;
      }
      /// <summary>
      /// Kept as the service sends it; the text is not validated here.
      /// </summary>
      [DataMember(Name ="ownedType")]
      [Display( "{$datacom.contact.ownedtype$}" )]
      public string OwnedType
      {
         get;
         set;
      }
   }
}
