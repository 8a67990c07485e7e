/*
 * Serializes any object to a JSON string.
 */
namespace Aldevel.Framework.Serialization
{
  public interface IJsonSerializer
  {
    string Serialize(object p_Object);
  }
}
