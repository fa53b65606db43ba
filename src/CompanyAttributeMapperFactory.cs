/*
 * Builds the attribute mapper that turns one company attribute into a form field value and a
 * display string. It first looks up the attribute's info on the supplied entity info, then picks a
 * mapper type by that info's name. Text-like attributes get the text mapper, and counts, ranks,
 * money, dates and flags get typed mappers. Country is the only case that uses the two finders
 * stored by the constructor. An attribute that is not found, or whose name is not listed, yields
 * null.
 */
namespace CMS.DataCom
{
   /// <summary>
   /// Creates attribute mappers for company entity attributes.
   /// </summary>
   public sealed class CompanyAttributeMapperFactory : IEntityAttributeMapperFactory
   {
      #region "Variables"

      /// <summary>
      /// Country finder.
      /// </summary>
      private ICountryFinder mCountryFinder = null;

      /// <summary>
      /// State finder.
      /// </summary>
      private IStateFinder mStateFinder = null;
      
      #endregion


      #region "Constructor"

      /// <summary>
      /// Constructor, initializes the factory.
      /// </summary>
      /// <param name="countryFinder">Country finder.</param>
      /// <param name="stateFinder">State finder.</param>
      public CompanyAttributeMapperFactory(ICountryFinder countryFinder, IStateFinder stateFinder)
      {
         // Both finders are stored as given and are handed to every country mapper this factory
         // creates. No other case reads them.
         mCountryFinder = countryFinder;
         mStateFinder = stateFinder;
      }
      
      #endregion


      #region "Methods"

      /// <summary>
      /// Creates entity attribute mapper.
      /// </summary>
      /// <param name="entityAttributeName">Entity attrbute name</param>
      /// <param name="entityInfo">Entity info</param>
      public EntityAttributeMapperBase CreateEntityAttributeMapper(string entityAttributeName, EntityInfo entityInfo)
      {
         // The switch below uses the name on the returned info, not the entityAttributeName
         // argument. When the lookup gives null, control goes straight to the final null return.
         EntityAttributeInfo entityAttributeInfo = entityInfo.GetAttributeInfo(entityAttributeName);
         if (entityAttributeInfo != null)
         {
            switch (entityAttributeInfo.Name)
            {
               //
               // Company entity attributes
               //
               case "CompanyId":
                  // The long integer mapper accepts only Text, LongText and LongInteger fields. An
                  // Integer form field therefore gets null for CompanyId.
                  return new EntityLongIntegerAttributeMapper(entityAttributeInfo);

               case "Name":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Phone":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Website":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "StockSymbol":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "StockExchange":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Ownership":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "FortuneRank":
                  // The positive integer mapper treats zero or a negative rank as absent. For
                  // example, a FortuneRank of 0 gives a null form value and an empty display
                  // string.
                  return new EntityPositiveIntegerAttributeMapper(entityAttributeInfo);

               case "EmployeeCount":
                  return new EntityPositiveIntegerAttributeMapper(entityAttributeInfo);

               case "EmployeeRange":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Revenue":
                  // The decimal mapper passes the raw value only to DecimalNumber fields. Text
                  // fields get the formatter's output.
                  return new EntityDecimalAttributeMapper(entityAttributeInfo);

               case "RevenueRange":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Industry1":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "Industry2":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Industry3":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "SubIndustry1":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "SubIndustry2":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "SubIndustry3":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "SicCode":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Address":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "City":
                  return new EntityTextAttributeMapper(entityAttributeInfo);
                  
               case "ZipCode":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "Country":
                  // The state info is built from Company's State property through reflection. This
                  // lets the country mapper read both values from the same entity. When the field
                  // has a DataCom.StateField setting, it returns "country;state" rather than a
                  // single value.
                  return new EntityCountryAttributeMapper( entityAttributeInfo,
                     new EntityAttributeInfo( typeof( Company ).GetProperty( "State" ) ), mCountryFinder, mStateFinder );

               case "ActiveContactCount":
                  // This uses the plain integer mapper, so a count of 0 is still written, unlike
                  // FortuneRank and EmployeeCount.
                  return new EntityIntegerAttributeMapper( entityAttributeInfo);

               case "CreationDateTime":
                  return new EntityDateTimeAttributeMapper( entityAttributeInfo);

               case "LinkInJigsaw":
                  return new EntityTextAttributeMapper(entityAttributeInfo);

               case "Graveyarded":
                  return new EntityBooleanAttributeMapper(entityAttributeInfo);               

               case "LastModificationDateTime":
                  return new EntityDateTimeAttributeMapper(entityAttributeInfo);

               case "CurrentWikiText":
                  return new EntityTextAttributeMapper( entityAttributeInfo);

               case "CurrentLogoUrl":
                  return new EntityTextAttributeMapper( entityAttributeInfo);
            }
         }

         // Callers must handle null, which means no mapper exists for this attribute.
         return null;
      }
      #endregion
   }
}
