using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Runtime.Serialization;

namespace CMS.DataCom
{
    /// <summary>
    /// Transforms a <see cref="Filter"/> object into the query parameters of the data.com REST API.
    /// </summary>
    internal sealed class FilterTransformation
    {
        /// <summary>
        /// Returns the filter members as parameters named by their data members; null and empty values are left out.
        /// </summary>
        /// <param name="filter">The filter</param>
        public NameValueCollection Execute(Filter filter)
        {
            var parameters = new NameValueCollection();
            foreach (var property in filter.GetType().GetProperties())
            {
                var member = Attribute.GetCustomAttribute(property, typeof(DataMemberAttribute)) as DataMemberAttribute;
                var value = property.GetValue(filter, null);
                if (member == null || value == null)
                {
                    continue;
                }

                var values = value as IList ?? new[] { value };
                foreach (var item in values)
                {
                    var text = item is bool ? ((bool)item ? "true" : "false") : Convert.ToString(item, CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(text))
                    {
                        parameters.Add(member.Name ?? property.Name, text);
                    }
                }
            }

            return parameters;
        }
    }
}
