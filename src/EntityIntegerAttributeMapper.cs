using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// Integer attribute mapper.
   /// </summary>
   public sealed class EntityIntegerAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityIntegerAttributeMapper(EntityAttributeInfo attributeInfo)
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
            // A missing value produces null, not zero.
            int? value = GetValue<int>(entity);
            if (value.HasValue)
            {
               switch (fieldInfo.DataType)
               {
                  case FormFieldDataTypeEnum.Text:
                  case FormFieldDataTypeEnum.LongText:
                     result = formatter.Format(value.Value);
                     break;
                  // Both integer widths take the raw int, since it fits in a long.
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
         // This list must stay aligned with the switch in GetFormFieldValue.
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
         if (value.HasValue)
         {
            return formatter.Format(value.Value);
         }

         // A missing value displays as an empty string.
         return string.Empty;
      }
   }
}
