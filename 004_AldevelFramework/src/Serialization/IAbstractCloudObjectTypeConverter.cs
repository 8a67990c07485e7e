namespace Aldevel.Framework.Serialization
{
  /*
   * Type converter for type of property in the serialized with a Aldevel.Framework.Serialization.JsonSerializer.
   */
  public interface IAbstractCloudObjectTypeConverter
  {
    /*
     * Returns a value indicating whether this converter can convert an object to the given type.
     */
    bool CanConvert<T>(object p_PropertyValue);

    /*
     * Actually converts an object to the given type.
     */
    T ConvertTo<T>(object p_PropertyValue);

    /*
     * Returns a value indicating if the property should be reset with its default value (not serialized).
     */
    bool ShouldResetValue();
  }
}
