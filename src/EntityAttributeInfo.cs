using System.Reflection;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity attribute info object.
    /// </summary>
    public sealed class EntityAttributeInfo
    {
        /// <summary>
        /// Gets the attribute name.
        /// </summary>
        public string Name
        {
            get { return mPropertyInfo.Name; }
        }
        
        /// <summary>
        /// Gets the attribute displayname.
        /// </summary>
        public string DisplayName
        {
            get { return mDisplayName; }
        }
        
        /// <summary>
        /// Gets the <see cref="PropertyInfo"/> object.
        /// </summary>
        internal PropertyInfo PropertyInfo
        {
            get { return mPropertyInfo; }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityAttributeInfo"/> class.
        /// </summary>
        /// <param name="propertyInfo">The <see cref="PropertyInfo"/> object</param>
        internal EntityAttributeInfo(PropertyInfo propertyInfo)
        {
            mPropertyInfo = propertyInfo;
            // The property name is the fallback display name; a display attribute replaces it only
            // when its text is not null or empty.
            mDisplayName = propertyInfo.Name;
            
            // Check whether the attribute has display attribute
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(DisplayAttribute), true);
            if (attributes.Length > 0)
            {
                // AllowMultiple is false, so at most one display attribute exists and taking the
                // first is enough.
                DisplayAttribute displayAttribute = attributes[0] as DisplayAttribute;
                if (!string.IsNullOrEmpty(displayAttribute.DisplayName))
                {
                    mDisplayName = displayAttribute.DisplayName;
                }
            }
        }
        
        #region Private fields
        
        private PropertyInfo mPropertyInfo = null;
        private string mDisplayName = null;
        
        #endregion
    }
}
