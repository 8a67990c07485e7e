/*
 * Turns encrypted bytes into an encoded form of type T and back; Decode is the reverse of Encode.
 */
namespace Aldevel.Framework.Security
{
  public interface IEncryptedValueEncoder<T>
  {
    T Encode(byte[] p_EncryptedValue);

    byte[] Decode(T p_EncodedValue);
  }
}
