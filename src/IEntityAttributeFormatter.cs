using System;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity attribute formatter.
    /// </summary>
    public interface IEntityAttributeFormatter
    {
        /// <summary>
        /// Formats a boolean value.
        /// </summary>
        string Format(bool value);

        /// <summary>
        /// Formats a long integer value.
        /// </summary>
        string Format(long value);

        /// <summary>
        /// Formats a decimal value.
        /// </summary>
        string Format(decimal value);

        /// <summary>
        /// Formats a DateTime value.
        /// </summary>
        string Format(DateTime value);
    }
}
