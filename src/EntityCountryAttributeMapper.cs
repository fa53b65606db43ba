using System;
using System.Reflection;
using System.Text;

using CMS.FormEngine;
using CMS.SiteProvider;

namespace CMS.DataCom
{
   /// <summary>
   /// Country attribute mapper.
   /// </summary>
   public sealed class EntityCountryAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// State attribute info.
      /// </summary>
      private EntityAttributeInfo mStateAttributeInfo = null;

      /// <summary>
      /// Country finder.
      /// </summary>
      private ICountryFinder mCountryFinder = null;

      /// <summary>
      /// State finder.
      /// </summary>
      private IStateFinder mStateFinder = null;


      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info of country property</param>
      /// <param name="stateAttributeInfo">Attribute info of state property</param>
      /// <param name="countryFinder">Country finder</param>
      /// <param name="stateFinder">State finder</param>
      public EntityCountryAttributeMapper(EntityAttributeInfo attributeInfo, EntityAttributeInfo stateAttributeInfo, ICountryFinder countryFinder, IStateFinder stateFinder)
         : base(attributeInfo)
      {
         mStateAttributeInfo = stateAttributeInfo;
         // Marks this mapper as able to feed a dependent "DataCom.StateField" setting.
         mSupportsDependentStateField = true;
         mCountryFinder = countryFinder;
         mStateFinder = stateFinder;
      }


      /// <summary>
      /// Gets form field value from associated entity's attribute value.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      /// <param name="entity">Entity</param>
      /// <param name="formatter">Value formatter</param>       
      public override object GetFormFieldValue(FormFieldInfo fieldInfo, object entity, IEntityAttributeFormatter formatter)
      {
         object result = null;
         if (IsCompatibileWithFormField(fieldInfo))
         {
            // Read as a string. A non-string property value yields null, which means no result.
            string countryName = mAttributeInfo.PropertyInfo.GetValue(entity, null) as string;
            if (!string.IsNullOrEmpty(countryName))
            {
               // An unknown country name gives null, and the state lookup is then skipped
               // entirely.
               CountryInfo country = mCountryFinder.Find(countryName);
               if (country != null)
               {
                  StateInfo state = null;

                  string stateName = mStateAttributeInfo.PropertyInfo.GetValue(entity, null) as string;
                  if (!string.IsNullOrEmpty(stateName))
                  {
                     // The state is resolved within the found country only, so the same name in
                     // another country does not match.
                     state = mStateFinder.Find(stateName, country);
                  }

                  // When a dependent state field is configured, the result is one combined string
                  // instead of a per-type value.
                  FormFieldInfo stateFormFieldInfo = fieldInfo.Settings["DataCom.StateField"] as FormFieldInfo;
                  if (stateFormFieldInfo != null)
                  {
                     // The format is "CountryName;StateName", and the part after the semicolon is
                     // empty when the state is unknown. Example: a country "USA" with no state
                     // gives "USA;".
                     result = string.Format("{0};{1}", country.CountryName, state != null ? state.StateName : string.Empty);
                  }
                  else
                  {
                     switch (fieldInfo.DataType)
                     {
                        case FormFieldDataTypeEnum.Text:
                        case FormFieldDataTypeEnum.LongText:
                           // Text fields get the display name, while the combined form above uses
                           // CountryName.
                           result = country.CountryDisplayName;
                           break;
                        case FormFieldDataTypeEnum.Integer:
                        case FormFieldDataTypeEnum.LongInteger:
                           // Integer fields get the country's database ID, not its name.
                           result = country.CountryID;
                           break;
                     }
                  }
               }
            }
         }

         return result;
      }


      /// <summary>
      /// Returns true if given form field is compatible with this mapper.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      public override bool IsCompatibileWithFormField(FormFieldInfo fieldInfo)
      {
         // This list must cover the types switched on in GetFormFieldValue.
         switch (fieldInfo.DataType)
         {
            case FormFieldDataTypeEnum.Text:
            case FormFieldDataTypeEnum.LongText:
            case FormFieldDataTypeEnum.Integer:
            case FormFieldDataTypeEnum.LongInteger:
               return true;
         }
         return false;
      }


      /// <summary>
      /// Returns  entity attribute display value.
      /// </summary>
      /// <param name="entity">Entity</param>
      /// <param name="formatter">Value formatter</param>      
      public override string GetEntityAttributeDisplayValue(object entity, IEntityAttributeFormatter formatter)
      {
         // The display path uses the raw names and does no finder lookup, so names the finders
         // don't recognize still display.
         string countryName = mAttributeInfo.PropertyInfo.GetValue(entity, null) as string;
         string stateName = mStateAttributeInfo.PropertyInfo.GetValue(entity, null) as string;

         StringBuilder result = new StringBuilder();
         result.Append(countryName);
         // The separator is added only when both parts exist. Example: "Canada" and "Ontario" give
         // "Canada, Ontario", and a state alone gives "Ontario".
         if (!string.IsNullOrEmpty(stateName))
         {
            if (result.Length > 0)
            {
               result.Append(", ");
            }
            result.Append(stateName);
         }

         return result.ToString();
      }
   }
}
