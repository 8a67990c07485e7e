using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Documents
{
  /// <summary>
  /// Interface of a factory of Aldevel IndexableAccount objects
  /// </summary>
  public interface IIndexableAccountFactory
  {
    /// <summary>
    /// Creates an IndexableAccount from an IAccount
    /// </summary>
    IndexableAccount CreateAccountFromSitecoreAccount(IAccount p_Account);
    /// <summary>
    /// Returns the account that applies for the given item, built from the passed account and the
    /// item's security.
    /// </summary>
    IAccount GetAccountAccordingToItem(IAccount p_Account, IItemSecurity p_Item);
  }
}
