using System;

using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// Decimal attribute mapper.
   /// </summary>
   public sealed class EntityDecimalAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityDecimalAttributeMapper(EntityAttributeInfo attributeInfo)
         : base(attributeInfo)
      {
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
            // A missing value gives no result instead of zero.
            decimal? value = GetValue<decimal>(entity);
            if (value.HasValue)
            {
               switch (fieldInfo.DataType)
               {
                  // DecimalNumber fields get the raw decimal, and text fields get the formatted
                  // value.
                  case FormFieldDataTypeEnum.DecimalNumber:
                     result = value.Value;
                     break;
                  case FormFieldDataTypeEnum.Text:
                  case FormFieldDataTypeEnum.LongText:
                     result = formatter.Format(value.Value);
                     break;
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
         // This list must match the cases handled in GetFormFieldValue.
         switch (fieldInfo.DataType)
         {
            case FormFieldDataTypeEnum.Text:
            case FormFieldDataTypeEnum.LongText:
            case FormFieldDataTypeEnum.DecimalNumber:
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
         decimal? value = GetValue<decimal>(entity);
         if (value.HasValue)
         {
            return formatter.Format(value.Value);
         }

         // A missing value displays as an empty string.
         return string.Empty;
      }
   }
}
