namespace CMS.DataCom
{
    /// <summary>
    /// Creates attribute mappers for entity attributes.
    /// </summary>
    public interface IEntityAttributeMapperFactory
    {
        /// <summary>
        /// Creates the mapper of the specified entity attribute, or null.
        /// </summary>
        EntityAttributeMapperBase CreateEntityAttributeMapper(string entityAttributeName, EntityInfo entityInfo);
    }
}
