/*
 * Internal contract for a configuration value held encrypted and returned as plain text on
 * request.
 */
namespace Aldevel.Framework.Security
{
  internal interface IEncryptedConfigurationValue
  {
    string GetDecryptedValue();
  }
}
