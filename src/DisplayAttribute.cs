using System;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a display attribute attribute object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class DisplayAttribute : Attribute
    {
        /// <summary>
        /// Gets the property displayname.
        /// </summary>
        public string DisplayName
        {
            // May be null or empty; EntityAttributeInfo then falls back to the property name.
            get { return mDisplayName; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayAttribute"/> class with the specified displayname.
        /// </summary>
        /// <param name="displayName">The attribute displayname</param>
        public DisplayAttribute(string displayName)
        {
            // Internal, so only types in this assembly can use it to label attributes.
            mDisplayName = displayName;
        }

        #region Private fields

        private string mDisplayName = null;

        #endregion
    }
}
