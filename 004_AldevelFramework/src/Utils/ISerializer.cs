/*
 * Serializes objects to and from streams and strings; deserializing requires a reference type.
 */
using System.IO;

namespace Aldevel.Framework.Utils
{
  public interface ISerializer
  {
    T DeserializeObjectFromStream<T>(Stream p_Stream) where T : class;
    T DeserializeObjectFromString<T>(string p_String) where T : class;

    void SerializeToStream<T>(Stream p_Stream, T p_Object);

    string SerializeToString<T>(T p_Object);
  }
}
