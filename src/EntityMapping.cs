using System.Collections.Generic;
using System.Linq;

using CMS.FormEngine;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity mapping object.
    /// </summary>
    public sealed class EntityMapping
    {
        #region Public fields
        
        /// <summary>
        /// Gets a collection containing the entity mapping items.
        /// </summary>
        public EntityMappingItem[] Items
        {
            get { return mItems.Values.ToArray(); }
        }
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityMapping"/> class.
        /// </summary>
        public EntityMapping()
        {
            mItems = new Dictionary<string, EntityMappingItem>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityMapping"/> with specified entity mapping items.
        /// </summary>
        /// <param name="source">The entity mapping items</param>
        public EntityMapping(IEnumerable<EntityMappingItem> source)
            : this()
        {
            foreach (var item in source)
            {
                // Keyed by form field name, so one form field maps to at most one attribute; a
                // repeated field name throws.
                mItems.Add(item.FormFieldName, item);
            }
        }
        
        #endregion
        
        #region Public methods
        
        /// <summary>
        /// Returns an <see cref="EntityMappingItem"/> object selected by the specified form field name.
        /// </summary>
        /// <param name="formFieldName">The form field name</param>
        /// <returns>
        /// An <see cref="EntityMappingItem"/> object.
        /// </returns>
        public EntityMappingItem GetItem(string formFieldName)
        {
            // Gives null for a field with no mapping.
            return mItems.ContainsKey(formFieldName) ? mItems[formFieldName] : null;
        }
        
        /// <summary>
        /// Adds a new entity- and field mapping pair.
        /// </summary>
        /// <param name="attributeInfo">The entity attribute info object</param>
        /// <param name="fieldInfo">The form field info object</param>
        public void Add(EntityAttributeInfo attributeInfo, FormFieldInfo fieldInfo)
        {
            EntityMappingItem mappingItem = new EntityMappingItem(attributeInfo, fieldInfo);
            // Throws ArgumentException if the form field is already mapped; remove it first to
            // remap.
            mItems.Add(mappingItem.FormFieldName, mappingItem);
        }
        
        #endregion

        #region Private fields

        private Dictionary<string, EntityMappingItem> mItems = null;

        #endregion
    }
}
