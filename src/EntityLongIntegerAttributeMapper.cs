using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// Integer attribute mapper.
   /// </summary>
   public sealed class EntityLongIntegerAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityLongIntegerAttributeMapper(EntityAttributeInfo attributeInfo)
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
            long? value = GetValue<long>(entity);
            if (value.HasValue)
            {
               switch (fieldInfo.DataType)
               {
                  case FormFieldDataTypeEnum.Text:
                  case FormFieldDataTypeEnum.LongText:
                     result = formatter.Format(value.Value);
                     break;
                  // Only LongInteger is offered, because a long may not fit in an Integer field.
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
         // Integer is deliberately left out, to match the switch above.
         switch (fieldInfo.DataType)
         {
            case FormFieldDataTypeEnum.Text:
            case FormFieldDataTypeEnum.LongText:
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
         long? value = GetValue<long>(entity);
         if (value.HasValue)
         {
            return formatter.Format(value.Value);
         }

         // A missing value displays as an empty string.
         return string.Empty;
      }
   }
}
