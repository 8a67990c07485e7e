/*
 * Builds a fresh operation context on each call and fills it from the indexable info. One version
 * check guards each group of properties, so the crawler sees default values wherever a check
 * fails.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Tells a crawler what changed on an item. The change flags exist from Sitecore 8.1 and the
  /// added-version flag from 8.1 Update 1; on older hosts they stay false.
  /// </summary>
  public class IndexEntryOperationContextFactory : IIndexEntryOperationContextFactory
  {
    private readonly SitecoreVersionResolver m_SitecoreVersionResolver;

    public IndexEntryOperationContextFactory(SitecoreVersionResolver p_SitecoreVersionResolver)
    {
      Precondition.NotNull(p_SitecoreVersionResolver, () => p_SitecoreVersionResolver);
      m_SitecoreVersionResolver = p_SitecoreVersionResolver;
    }

    public IndexEntryOperationContext GetOperationContext(IIndexableInfo p_IndexableInfo)
    {
      Precondition.NotNull(p_IndexableInfo, () => p_IndexableInfo);

      var context = new IndexEntryOperationContext();
      if (m_SitecoreVersionResolver.IsSitecore81AndUp)
      {
        context.NeedUpdateChildren = p_IndexableInfo.NeedUpdateChildren;
        // A changed shared field affects every language, and a changed unversioned field affects
        // every version in its language; hence these mappings.
        context.NeedUpdateAllLanguages = p_IndexableInfo.IsSharedFieldChanged;
        context.NeedUpdateAllVersions = p_IndexableInfo.IsUnversionedFieldChanged;
        context.OldParentId = p_IndexableInfo.OldParentId;
      }
      if (m_SitecoreVersionResolver.IsSitecore81Update1AndUp)
      {
        // A newly added version means the previous version must be reindexed as well.
        context.NeedUpdatePreviousVersion = p_IndexableInfo.IsVersionAdded;
      }
      return context;
    }
  }
}
