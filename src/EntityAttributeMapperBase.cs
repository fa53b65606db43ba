using System;

using CMS.FormEngine;
using CMS.SiteProvider;

namespace CMS.DataCom
{
   /// <summary>
   /// Encapsulates mapping of enity's attribute value to form field value.
   /// </summary>
   public abstract partial class EntityAttributeMapperBase
   {
      #region "Variables"

      /// <summary>
      /// Attribute info.
      /// </summary>
      protected EntityAttributeInfo mAttributeInfo;

      /// <summary>
      /// Marks whether the parent form field can use entity's attribute value as source for its 'StateField' setting.
      /// </summary>
      protected bool mSupportsDependentStateField = false;

      #endregion


      #region "Properties"

      /// <summary>
      /// Gets entity attribute info.
      /// </summary>
      public EntityAttributeInfo AttributeInfo
      {
         get
         {
            return mAttributeInfo;
         }
      }


      /// <summary>
      /// Gets value indicating whether the parent form field can use entity's attribute value as source for its 'StateField' setting.
      /// </summary>
      public bool SupportsDependentStateField
      {
         // Only EntityCountryAttributeMapper sets this to true.
         get
         {
            return mSupportsDependentStateField;
         }
      }

      #endregion


      #region "Constructors"

      /// <summary>
      /// Constructor, intializes attribute mapper.
      /// </summary>
      /// <param name="attributeInfo">Attribute info</param>
      protected EntityAttributeMapperBase(EntityAttributeInfo attributeInfo)
      {
         // The info is stored as given. Derived mappers read PropertyInfo from it without a null
         // check.
         mAttributeInfo = attributeInfo;
      }

      #endregion


      #region "Methods"

      /// <summary>
      /// Gets form field value from associated entity's attribute value.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      /// <param name="entity">Entity</param>
      /// <param name="formatter">Value formatter</param>
      /// <returns>Form field value.</returns>
      public abstract object GetFormFieldValue(FormFieldInfo fieldInfo, object entity, IEntityAttributeFormatter formatter);


      /// <summary>
      /// Returns true if given form field is compatible with this mapper.
      /// </summary>
      /// <param name="fieldInfo">Form field info</param>
      public abstract bool IsCompatibileWithFormField(FormFieldInfo fieldInfo);


      /// <summary>
      /// Returns  entity attribute display value.
      /// </summary>
      /// <param name="entity">Entity</param>
      /// <param name="formatter">Value formatter</param>      
      public abstract string GetEntityAttributeDisplayValue(object entity, IEntityAttributeFormatter formatter);

      #endregion
   }
}
