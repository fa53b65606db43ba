using System;

using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// DateTime attribute mapper.
   /// </summary>
   public sealed class EntityDateTimeAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityDateTimeAttributeMapper(EntityAttributeInfo attributeInfo)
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
            // A null value, such as a missing date, maps to no field value.
            DateTime? value = GetValue<DateTime>(entity);
            if (value.HasValue)
            {
               switch (fieldInfo.DataType)
               {
                  // DateTime fields get the raw value, while text fields get the formatter's
                  // rendering.
                  case FormFieldDataTypeEnum.DateTime:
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
         // This list must stay in step with the switch in GetFormFieldValue.
         switch (fieldInfo.DataType)
         {
            case FormFieldDataTypeEnum.Text:
            case FormFieldDataTypeEnum.LongText:
            case FormFieldDataTypeEnum.DateTime:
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
         DateTime? value = GetValue<DateTime>(entity);
         if (value.HasValue)
         {
            return formatter.Format(value.Value);
         }

         // A missing date displays as an empty string.
         return string.Empty;
      }
   }
}
