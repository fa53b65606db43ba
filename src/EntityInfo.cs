using System.Collections.Generic;
using System.Linq;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity info object.
    /// </summary>
    public sealed class EntityInfo
    {
        /// <summary>
        /// Gets an array containing the entity attribute info objects.
        /// </summary>
        public EntityAttributeInfo[] Items
        {
            get { return mItems.Values.ToArray(); }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityInfo"/> class.
        /// </summary>
        internal EntityInfo()
        {
            mItems = new Dictionary<string, EntityAttributeInfo>();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityInfo"/> class with the specified attribute info objects.
        /// </summary>
        internal EntityInfo(IEnumerable<EntityAttributeInfo> source)
            : this()
        {
            foreach (var item in source)
            {
                // Add throws on a repeated name; names come from property names of one type, which
                // are unique there.
                mItems.Add(item.Name, item);
            }
        }
        
        /// <summary>
        /// Returns an <see cref="EntityAttributeInfo"/> object from the specified attribute name.
        /// </summary>
        /// <param name="name">The attribute name</param>
        /// <returns>
        /// An <see cref="EntityAttributeInfo"/> object.
        /// </returns>
        public EntityAttributeInfo GetAttributeInfo(string name)
        {
            // An unknown name gives null rather than throwing.
            return mItems.ContainsKey(name) ? mItems[name] : null;
        }
        
        #region Private fields
        
        private Dictionary<string, EntityAttributeInfo> mItems = null;
        
        #endregion
    }
}
