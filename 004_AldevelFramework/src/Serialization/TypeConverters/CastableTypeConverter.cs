/*
 * Fallback that accepts any value and target type. It does a plain cast, which throws on a
 * mismatch, and never has the value rewritten.
 */
namespace Aldevel.Framework.Serialization.TypeConverters
{
  public class CastableTypeConverter : IAbstractCloudObjectTypeConverter
  {
    public bool CanConvert<T>(object p_PropertyValue)
    {
      return true;
    }

    public T ConvertTo<T>(object p_PropertyValue)
    {
      return (T) p_PropertyValue;
    }

    public bool ShouldResetValue()
    {
      return false;
    }
  }
}
