/*
 * Contract for reconciling credentials kept in index database properties with an index
 * configuration.
 */
namespace Aldevel.SearchProvider
{
  using Aldevel.Framework.Configuration;
  using Aldevel.Framework.Databases;

  public interface IProviderIndexUserIdentityHelper
  {
    void VerifyUserIdentity(IIndexDatabaseProperties p_IndexDatabaseProperties, AldevelIndexConfiguration p_Configuration);
  }
}
