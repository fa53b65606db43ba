using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// Positibe integer attribute mapper.
   /// </summary>
   public sealed class EntityPositiveIntegerAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityPositiveIntegerAttributeMapper(EntityAttributeInfo attributeInfo)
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
            int? value = GetValue<int>(entity);
            // Zero and negatives are treated as missing, so a rank or count of 0 leaves the field
            // empty. Example: 0 gives null and 500 gives 500.
            if (value.HasValue && value.Value > 0)
            {
               switch (fieldInfo.DataType)
               {
                  case FormFieldDataTypeEnum.Text:
                  case FormFieldDataTypeEnum.LongText:
                     result = formatter.Format(value.Value);
                     break;
                  // Both integer widths receive the raw int.
                  case FormFieldDataTypeEnum.Integer:
                  case FormFieldDataTypeEnum.LongInteger:
                     result = value.Value;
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
         // This list must match the switch in GetFormFieldValue.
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
         int? value = GetValue<int>(entity);
         // The same rule as GetFormFieldValue applies: values of 0 or less display as empty.
         if (value.HasValue && value > 0)
         {
            return formatter.Format(value.Value);
         }

         return string.Empty;
      }
   }
}
