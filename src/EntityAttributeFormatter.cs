using System;
using System.Threading;

using CMS.SiteProvider;
using CMS.CMSHelper;
using CMS.GlobalHelper;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity attribute formatter.
    /// </summary>
    public sealed class EntityAttributeFormatter : IEntityAttributeFormatter
    {
        /// <summary>
        /// Formats a boolean value.
        /// </summary>
        /// <param name="value">The boolean value</param>
        /// <return>The formatted boolean value</return>
        public string Format(bool value)
        {
            // Yields localized resource text rather than "True" or "False".
            return ResHelper.GetString(value ? "general.yes" : "general.no");
        }
        
        /// <summary>
        /// Formats a long integer value.
        /// </summary>
        /// <param name="value">The long integer value</param>
        /// <return>The formatted long integer value</return>
        public string Format(long value)
        {
            // Uses the thread's current culture, so grouping and separators follow the request
            // culture; 1234567 may show as "1,234,567" or "1 234 567".
            return value.ToString(Thread.CurrentThread.CurrentCulture);
        }
        
        /// <summary>
        /// Formats a decimal value.
        /// </summary>
        /// <param name="value">The decimal value</param>
        /// <return>The formatted decimal value</return>
        public string Format(decimal value)
        {
            return value.ToString(Thread.CurrentThread.CurrentCulture);
        }
        
        /// <summary>
        /// Formats a DateTime value.
        /// </summary>
        /// <param name="value">The DateTime value</param>
        /// <return>The formatted DateTime value</return>
        public string Format(DateTime value)
        {
            // Converts to the current user's time zone using the current site, so the same value
            // can display differently for different users.
            return TimeZoneHelper.ConvertToUserTimeZone(value, false, CMSContext.CurrentUser, CMSContext.CurrentSite);
        }
    }
}
