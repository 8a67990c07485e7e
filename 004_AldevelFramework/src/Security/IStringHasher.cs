/*
 * Internal contract to hash a string and to check a plain value against a stored hash.
 */
namespace Aldevel.Framework.Security
{
  internal interface IStringHasher
  {
    string Hash(string p_Value);

    bool Verify(string p_Value, string p_HashedValue);
  }
}
