namespace CMS.DataCom
{
   public abstract partial class EntityAttributeMapperBase
   {
      /// <summary>
      /// Gets the attribute's value on the specified entity, or null where it has none.
      /// </summary>
      /// <param name="entity">Entity</param>
      protected T? GetValue<T>(object entity) where T : struct
      {
         return mAttributeInfo.PropertyInfo.GetValue(entity, null) as T?;
      }
   }
}
