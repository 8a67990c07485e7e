/*
 * Contract for building a Sitecore key string from source hash, item ID, database and language,
 * and for parsing one back.
 */
using Aldevel.Framework.TopResults;

namespace Aldevel.AbstractLayer.TopResults
{
  public interface ITopResultSitecoreKeyHandler
  {
    string GetSitecoreKey(string p_SourceHash, string p_ItemId, string p_DatabaseName, string p_Language);

    bool TryParseSitecoreKey(string p_Value, out TopResultSitecoreKey p_Key);
  }
}
