using CMS.FormEngine;

namespace CMS.DataCom
{
   /// <summary>
   /// Text attribute mapper.
   /// </summary>
   public sealed class EntityTextAttributeMapper : EntityAttributeMapperBase
   {
      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      public EntityTextAttributeMapper(EntityAttributeInfo attributeInfo)
         : base(attributeInfo)
      {
      }


      /// <summary>
      /// Gets form field value from associated entity's attribute value. Method works for text-like 
      /// attributes only.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      /// <param name="entity">Entity</param>
      /// <param name="formatter">Value formatter</param>       
      public override object GetFormFieldValue(FormFieldInfo fieldInfo, object entity, IEntityAttributeFormatter formatter)
      {
         if (IsCompatibileWithFormField(fieldInfo))
         {
            // Returns the text unchanged, and this may be null or "". The formatter is not used.
            return mAttributeInfo.PropertyInfo.GetValue(entity, null) as string;
         }

         return null;
      }


      /// <summary>
      /// Returns true for text-like form fields only.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      public override bool IsCompatibileWithFormField(FormFieldInfo fieldInfo)
      {
         // Only text fields are accepted, so numeric or date fields never receive free text.
         switch (fieldInfo.DataType)
         {
            case FormFieldDataTypeEnum.Text:
            case FormFieldDataTypeEnum.LongText:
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
         string value = mAttributeInfo.PropertyInfo.GetValue(entity, null) as string;
         // Null and "" both come back as an empty string.
         if (!string.IsNullOrEmpty(value))
         {
            return value;
         }

         return string.Empty;
      }
   }
}
