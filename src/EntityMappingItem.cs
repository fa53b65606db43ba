using CMS.FormEngine;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity mapping item.
    /// </summary>
    public sealed class EntityMappingItem
    {
        #region Public properties
        
        /// <summary>
        /// Gets the entity attribute name.
        /// </summary>
        public string EntityAttributeName
        {
            get { return mEntityAttributeName; }
        }
        
        /// <summary>
        /// Gets the form field name.
        /// </summary>
        public string FormFieldName
        {
            get { return mFormFieldName; }
        }
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityMappingItem"/> class
        /// with the specified entity attribute info and form field info objects.
        /// </summary>
        /// <param name="attributeInfo">The entity attribute info object</param>
        /// <param name="fieldInfo">The form field info object</param>
        internal EntityMappingItem(EntityAttributeInfo attributeInfo, FormFieldInfo fieldInfo)
        {
            // Only the names are kept, so the item stays valid when the attribute and field info
            // objects are gone and can round-trip through XML.
            mEntityAttributeName = attributeInfo.Name;
            mFormFieldName = fieldInfo.Name;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityMappingItem"/> class with
        /// the specified entity attribute name and the form field name.
        /// </summary>
        /// <param name="attributeName">The entity attribute name</param>
        /// <param name="fieldName">The form field name</param>
        internal EntityMappingItem(string attributeName, string fieldName)
        {
            mEntityAttributeName = attributeName;
            mFormFieldName = fieldName;
        }
        
        #endregion

        #region Private fields

        private string mEntityAttributeName = null;
        private string mFormFieldName = null;

        #endregion
    }
}
