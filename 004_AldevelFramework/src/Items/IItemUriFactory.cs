/*
 * Builds item URIs from their parts, tests whether a string is an item URI, and parses one into an
 * IItemUri.
 */
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.Framework.Items
{
  public interface IItemUriFactory
  {
    IItemUri Create(ID p_ItemId, Language p_Language, Version p_Version, string p_DatabaseName);
    bool IsItemUri(string p_ItemUri);
    IItemUri Parse(string p_ItemUri);
  }
}
