/*
 * Chosen whenever bool is requested, whatever is stored. Convert.ChangeType turns the stored value
 * into a bool, and the result is written back.
 */
namespace Aldevel.Framework.Serialization.TypeConverters
{
  public class BoolTypeConverter : IAbstractCloudObjectTypeConverter
  {
    public bool CanConvert<T>(object p_PropertyValue)
    {
      return typeof(T) == typeof(bool);
    }

    public T ConvertTo<T>(object p_PropertyValue)
    {
      return (T)System.Convert.ChangeType(p_PropertyValue, typeof(bool));
    }

    public bool ShouldResetValue()
    {
      return true;
    }
  }
}
