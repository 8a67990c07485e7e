/*
 * Marks an item as excluded from indexing when an IAldevelExcludedTemplateFilter reports its
 * template as excluded and ItemIsNotInIgnoredList accepts the template id. Process checks the args
 * first, then the base class index-name rules, then the template. The template lookup therefore
 * only happens for items that would otherwise still be indexed.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Templates;
using Aldevel.SearchProvider.Pipelines;
using System;
using System.Reflection;

namespace Aldevel.SearchProvider.InboundFilters
{
  public partial class ExcludeAldevelDataSourceItemsInboundFilter : AbstractAldevelInboundFilterProcessor
  {
    #region Constructors

    public ExcludeAldevelDataSourceItemsInboundFilter()
        : this(new AldevelExcludedTemplateFilter())
    {
    }

    /// <summary>
    /// The fetcher argument is not used; this constructor builds the default template filter just
    /// like the parameterless one.
    /// </summary>
    [Obsolete("Use \"ExcludeAldevelDataSourceItemsInboundFilter(IAldevelExcludedTemplateFilter)\" instead.")]
    public ExcludeAldevelDataSourceItemsInboundFilter(IItemChildrenFetcher p_ItemChildrenFetcher)
        : this(new AldevelExcludedTemplateFilter())
    {
    }

    internal ExcludeAldevelDataSourceItemsInboundFilter(IAldevelExcludedTemplateFilter p_AldevelExcludedTemplateFilter)
    {
      Precondition.NotNull(p_AldevelExcludedTemplateFilter, () => p_AldevelExcludedTemplateFilter);

      m_AldevelExcludedTemplateFilter = p_AldevelExcludedTemplateFilter;
    }

    #endregion Constructors

    #region Methods

    public override void Process(AldevelInboundFilterPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // The && chain short-circuits in this order, so ShouldExcludeItem only runs once the
      // indexable and its item are known to be non-null.
      if (AreArgumentsValid(p_Args) && ShouldExecute(p_Args) && ShouldExcludeItem(p_Args.IndexableToIndex.Item))
      {
        s_Logger.Debug("The item \"{0}\" will not be indexed because it inherits a Aldevel Data Source template.", p_Args.IndexableToIndex.Item.ID.ToString());
        
        p_Args.IsExcluded = true;
      }
    }

    private bool AreArgumentsValid(AldevelInboundFilterPipelineArgs p_Args)
    {
      // A null indexable or item makes Process do nothing instead of throwing. An item that is
      // already excluded is skipped, so the filter never repeats the work.
      return p_Args.IndexableToIndex != null && p_Args.IndexableToIndex.Item != null && !p_Args.IsExcluded;
    }

    private bool ShouldExcludeItem(IItem p_Item)
    {
      // The ignore-list check runs first, so the template filter and its database lookup are not
      // consulted for template ids it rejects.
      return ItemIsNotInIgnoredList(p_Item.TemplateID) &&
             m_AldevelExcludedTemplateFilter.IsTemplateExcluded(p_Item.Database, p_Item.TemplateID);
    }

    #endregion Methods

    #region Fields

    internal const string HIVE_DEFAULT_SEARCH_LAYOUT_ID = "0555887D-AB12-46E6-8EA8-93D2E6ED3CB4";
    internal const string LEGACY_UI_SEARCH_PAGE_ID = "D0B70D73-C95B-4B8F-B7A6-EBA91CBC8301";
    internal const string LEGACY_UI_MVC_SEARCH_PAGE_ID = "662A73DD-E891-455A-B3B4-B50819FCE205";

    private readonly IAldevelExcludedTemplateFilter m_AldevelExcludedTemplateFilter;

    private readonly string[] m_TemplateIdsToIgnore = new[] { HIVE_DEFAULT_SEARCH_LAYOUT_ID, LEGACY_UI_SEARCH_PAGE_ID, LEGACY_UI_MVC_SEARCH_PAGE_ID };

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Fields
  }
}
