using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// Boolean attribute mapper.
   /// </summary>
   public sealed class EntityBooleanAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityBooleanAttributeMapper(EntityAttributeInfo attributeInfo)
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
            // GetValue is inherited from the partial base and returns null when there is no value.
            // No form value is produced in that case.
            bool? value = GetValue<bool>(entity);
            if (value.HasValue)
            {
               switch (fieldInfo.DataType)
               {
                  // Text fields receive the formatter's output, while a checkbox field receives
                  // the raw bool.
                  case FormFieldDataTypeEnum.Text:                     
                  case FormFieldDataTypeEnum.LongText:
                     result = formatter.Format(value.Value);
                     break;
                  case FormFieldDataTypeEnum.BooleanCheckBox:                     
                     result = value.Value;
                     break;
               }
            }
         }

         // Stays null for an incompatible field or a missing value, so the caller can tell that
         // nothing mapped.
         return result;
      }


      /// <summary>
      /// Returns true if given form field is compatible with this mapper.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      public override bool IsCompatibileWithFormField(FormFieldInfo fieldInfo)
      {
         // Must list every data type handled in GetFormFieldValue. A type missing here is never
         // reached there.
         switch (fieldInfo.DataType)
         {
            case FormFieldDataTypeEnum.Text:
            case FormFieldDataTypeEnum.LongText:
            case FormFieldDataTypeEnum.BooleanCheckBox:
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
         bool? value = GetValue<bool>(entity);
         if (value.HasValue)
         {
            return formatter.Format(value.Value);
         }

         // A missing value displays as an empty string, never as null.
         return string.Empty;
      }
   }
}
