/*
 * Converts a company search result into a Company entity, and fills the gaps in one contact from
 * another contact by reflection.
 */
using System.Linq;
using System.Reflection;

namespace CMS.DataCom
{
   public static class DomainExtensions
   {
      /// <summary>
      /// Copies only these nine members. Every other Company property keeps its default value.
      /// </summary>
      public static Company ToCompany(this CompanySearchResult result)
      {
         return new Company()
         {
            CompanyId = result.CompanyId,
            Name = result.Name,
            Address = result.Address,
            City = result.City,
            State = result.State,
            ZipCode = result.ZipCode,
            Country = result.Country,
            ActiveContactCount = result.ActiveContactCount,
            Graveyarded = result.Graveyarded
         };
      }
      /// <summary>
      /// Copies a value only when the target's value is null or an empty string, and the other
      /// contact's value is neither. For example, City "" with an other City of "Boston" becomes
      /// "Boston", but "Paris" stays "Paris". Non-nullable members such as ContactId are never
      /// null, so they are never replaced.
      /// </summary>
      public static void MergeWith( this Contact contact, Contact otherContact )
      {
         foreach ( var property in typeof( Contact ).GetProperties().Where( x => x.CanWrite ) )
         {
            var value = property.GetValue( contact, null );
            var otherValue = property.GetValue( otherContact, null );
            if ( "".Equals( value ) )
            {
               value = null;
            }
            if ( "".Equals( otherValue ) )
            {
               otherValue = null;
            }
            if ( value == null && otherValue != null )
            {
               property.SetValue( contact, otherValue, null );
            }
         }
         // Public fields are handled in a second pass. This matters because
         // lastModificationDateTimeText backs the getter-only LastModificationDateTime, which the
         // CanWrite filter above skips.
         foreach ( var field in typeof( Contact ).GetFields() )
         {
            var value = field.GetValue( contact );
            var otherValue = field.GetValue( otherContact );
            if ( "".Equals( value ) )
            {
               value = null;
            }
            if ( "".Equals( otherValue ) )
            {
               otherValue = null;
            }
            if ( value == null && otherValue != null )
            {
               field.SetValue( contact, otherValue );
            }
         }
      }
   }
}
