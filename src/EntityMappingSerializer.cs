using System;
using System.Linq;
using System.Xml.Linq;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents an entity mapping serializer object.
    /// </summary>
    public sealed class EntityMappingSerializer
    {
        /// <summary>
        /// Serializes the specified entity mapping.
        /// </summary>
        /// <param name="mapping">The entity mapping</param>
        /// <return>The serialized entity mapping</return>
        public string SerializeEntityMapping(EntityMapping mapping)
        {
            XElement serializedMapping = new XElement("mapping",
                mapping.Items.Select(x => new XElement("item",
                    new XAttribute("attribute", x.EntityAttributeName),
                    new XAttribute("field", x.FormFieldName)
                ))
            );
            
            // Written without indentation for compact storage; each item holds one attribute name
            // and one field name.
            return serializedMapping.ToString(SaveOptions.DisableFormatting);
        }
        
        /// <summary>
        /// Unserializes the specified entity mapping.
        /// </summary>
        /// <param name="content">The serialized entity mapping</param>
        /// <return>The unserialized entity mapping</return>
        /// <exception cref="System.Exception">The exception that is thrown when a general error occurs</exception>
        public EntityMapping UnserializeEntityMapping(string content)
        {
            // Throws on malformed XML; an item lacking either attribute throws
            // NullReferenceException, and a repeated field name throws from the mapping
            // constructor.
            XElement root = XElement.Parse(content);
            // Every child element of the root is read as an item whatever its name.
            return new EntityMapping(root.Elements().Select(x => new EntityMappingItem(
                x.Attribute("attribute").Value,
                x.Attribute("field").Value
            )));
        }
    }
}
