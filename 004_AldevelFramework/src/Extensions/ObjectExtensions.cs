/*
 * Deep-copies a value by binary-serializing it into a memory stream and deserializing the copy.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Aldevel.Framework.Extensions
{
  public static class ObjectExtensions
  {
    public static T Clone<T>(this T p_Source)
    {
      // The check uses the static type T before the null test, so a null of a non-serializable T
      // still throws ArgumentException.
      if (!typeof(T).IsSerializable)
      {
        throw new ArgumentException("The type must be serializable. Current type is \"" + typeof(T).FullName + "\".", "p_Source");
      }

      if (p_Source == null)
      {
        return default(T);
      }

      IFormatter formatter = new BinaryFormatter();
      using (Stream stream = new MemoryStream())
      {
        formatter.Serialize(stream, p_Source);
        stream.Seek(0, SeekOrigin.Begin);

        return (T)formatter.Deserialize(stream);
      }
    }
  }
}
