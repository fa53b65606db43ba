/*
 * Builds a mapper object for a Contact attribute, with the kind chosen by the attribute's name:
 * long integer, date-time, boolean, text, or a country mapper that also handles the state. Callers
 * pass an attribute name together with the EntityInfo listing the available attributes. The
 * country and state finders given to the constructor are handed on only to the country mapper.
 */
using System.Reflection;

using CMS.SiteProvider;

namespace CMS.DataCom
{
    /// <summary>
    /// Represents a factory for <see cref="EntityAttributeMapperBase"/> object appropriate for a <see cref="Contact">Contact object</see>.
    /// </summary>
    public sealed class ContactAttributeMapperFactory : IEntityAttributeMapperFactory
    {
        #region Private fields
        
        /// <summary>
        /// Used only for the country mapper, and stored as given with no null check.
        /// </summary>
        private ICountryFinder mCountryFinder = null;
        private IStateFinder mStateFinder = null;
        
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactAttributeMapperFactory"/> class with the specified country finder and country state finder.
        /// </summary>
        /// <param name="countryFinder">The country finder</param>
        /// <param name="stateFinder">The country state finder</param>
        public ContactAttributeMapperFactory(ICountryFinder countryFinder, IStateFinder stateFinder)
        {
            mCountryFinder = countryFinder;
            mStateFinder = stateFinder;
        }
        
        #endregion
        
        #region IEntityAttributeMapperFactory interface members
        
        /// <summary>
        /// Creates a new <see cref="EntityAttributeMapperBase"/> object based on the specified entity attribute name and <see cref="EntityInfo">entity info object</see>.
        /// </summary>
        /// <param name="entityAttributeName">The entity attribute name</param>
        /// <param name="entityInfo">The <see cref="EntityInfo">entity info object</see></param>
        /// <return>An <see cref="EntityAttributeMapperBase"/> object</return>
        public EntityAttributeMapperBase CreateEntityAttributeMapper(string entityAttributeName, EntityInfo entityInfo)
        {
            // Yields null when entityInfo has no attribute of that name, so a name listed in the
            // switch but missing from the entity info gets no mapper.
            EntityAttributeInfo attributeInfo = entityInfo.GetAttributeInfo(entityAttributeName);
            if (attributeInfo != null)
            {
                // Name is the reflected property name, which EntityInfo also uses as its key, so
                // it equals entityAttributeName. Matching is case-sensitive.
                switch (attributeInfo.Name)
                {
                    // Identifiers and the sale count are mapped as 64-bit integers.
                    case "ContactId":
                        return new EntityLongIntegerAttributeMapper(attributeInfo);
                    case "CompanyId":
                        return new EntityLongIntegerAttributeMapper(attributeInfo);
                    case "ContactSaleCount":
                        return new EntityLongIntegerAttributeMapper(attributeInfo);
                    case "Title":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "CompanyName":
                        return new EntityTextAttributeMapper(attributeInfo);
                    // The modification time is the only attribute mapped as a date-time.
                    case "LastModificationDateTime":
                        return new EntityDateTimeAttributeMapper(attributeInfo);
                    case "Graveyarded":
                        return new EntityBooleanAttributeMapper(attributeInfo);
                    case "FirstName":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "LastName":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "City":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "Country":
                        // The State attribute info is built straight from the Contact type by
                        // reflection rather than taken from entityInfo. The country mapper
                        // therefore gets it even when State is not among the entity's listed
                        // attributes.
                        return new EntityCountryAttributeMapper(attributeInfo, new EntityAttributeInfo(typeof(Contact).GetProperty("State")), mCountryFinder, mStateFinder);
                    case "ZipCode":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "ContactUrl":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "SeoContactUrl":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "AreaCode":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "Phone":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "Email":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "Address":
                        return new EntityTextAttributeMapper(attributeInfo);
                    case "Owned":
                        return new EntityBooleanAttributeMapper(attributeInfo);
                    case "OwnedType":
                        return new EntityTextAttributeMapper(attributeInfo);
                    default:
                        break;
                }
            }
            // Null means either that the attribute is unknown to entityInfo or that it has no case
            // above, and callers must handle both.
            return null;
        }
        
        #endregion
    }
}
