/*
 * Adds search box behavior on top of SearchModel, chiefly the link from a search box to its search
 * page. The page is taken from the SearchPageItemId parameter and read from the current database
 * once per model through a Lazy, with security disabled during the read. The page URL and name are
 * derived from that item and become empty strings when it cannot be found. Validation reports an
 * error when no URL results. The search endpoint options are serialized by
 * SearchboxSearchEndpointOptionsWriter.
 */
namespace Aldevel.UI.Mvc.Models
{
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Items;
  using Aldevel.Framework.Utils;
  using Aldevel.Framework.Renderings;
  using Aldevel.Framework.Security;
  using Aldevel.UI.Expressions;
  using Aldevel.UI.Helpers;
  using Sitecore.Data;
  using System;

  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SearchboxModel : SearchModel, ISearchboxModel
  {
    #region Fields
    private IUrlUtilities m_UrlUtilities;
    private ISecurityDisablerFactory m_SecurityDisablerFactory;
    private Lazy<IItem> m_SearchPageItem;
    #endregion

    #region Properties

    public bool KeepOmniboxSuggestionsProvidersDefaultOrdering
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("KeepOmniboxSuggestionsProvidersDefaultOrdering");
      }
    }

    public string SearchboxId
    {
      get
      {
        string uniqueId = this.ParametersHelper.GetStringParam("SearchBoxUniqueId");

        if (string.IsNullOrEmpty(uniqueId))
        {
          // A null or empty parameter falls back to the rendering's own unique id.
          uniqueId = this.BoundRendering.RenderingUniqueId;
        }

        return uniqueId;
      }
    }

    #endregion

    #region Constructors
    public SearchboxModel()
    { }

    public SearchboxModel(SearchboxModelConfiguration p_SearchboxModelConfiguration)
      : base(p_SearchboxModelConfiguration)
    {
      Precondition.NotNull(p_SearchboxModelConfiguration, () => p_SearchboxModelConfiguration);

      m_UrlUtilities = p_SearchboxModelConfiguration.UrlUtilities;
      m_SecurityDisablerFactory = p_SearchboxModelConfiguration.SecurityDisablerFactory;
      m_SearchPageItem = new Lazy<IItem>(GetSearchPageItem);
    }
    #endregion

    protected override void InitializeHelpers(IRendering p_Rendering)
    {
      // Runs the base setup first, then replaces the SitecoreHelper, ExpressionBuilderFactory and
      // InitializationOptionsWriter it assigned with search box specific instances.
      base.InitializeHelpers(p_Rendering);
      SitecoreHelper = new SitecoreHelper();
      ExpressionBuilderFactory = new ExpressionBuilderFactory();
      InitializationOptionsWriter = new SearchboxBaseModelOptionsWriter(new FieldHelper(), SitecoreContext);
      m_UrlUtilities = UrlUtilitiesProvider.GetInstance();
      m_SecurityDisablerFactory = new SecurityDisablerFactory();
      // The Lazy is recreated here so that the item lookup runs against this rendering's
      // parameters and context.
      m_SearchPageItem = new Lazy<IItem>(GetSearchPageItem);
    }

    public virtual string GetSearchPageUrl()
    {
      string searchPageUrl = "";
      IItem searchPageItem;

      if (TryGetSearchPageItem(out searchPageItem))
      {
        // The URL is built with the default URL options; when no page item is found, the result
        // stays an empty string.
        searchPageUrl = m_UrlUtilities.GetItemUrl(searchPageItem, m_UrlUtilities.GetDefaultUrlOptions());
      }

      return searchPageUrl;
    }

    public string GetSearchPageItemName()
    {
      string searchPageItemName = "";
      IItem searchPageItem;

      if (TryGetSearchPageItem(out searchPageItem))
      {
        searchPageItemName = searchPageItem.Name;
      }

      return searchPageItemName;
    }

    public string GetJavaScriptSearchEndpointInitializationOptions()
    {
      return new SearchboxSearchEndpointOptionsWriter().GetJavaScriptObject(this);
    }

    protected override void OnValidateModel(ErrorReport report)
    {
      base.OnValidateModel(report);

      // GetSearchPageUrl is virtual, so an override also changes what this check accepts.
      if (string.IsNullOrEmpty(GetSearchPageUrl()))
      {
        report.AddError(this.Labels["The search box must link to a search page."]);
      }
    }

    private bool TryGetSearchPageItem(out IItem p_Item)
    {
      // Reading Value runs the lookup at most once; a null result is cached too, so a missing page
      // is not looked up again.
      p_Item = m_SearchPageItem.Value;
      return p_Item != null;
    }

    private IItem GetSearchPageItem()
    {
      IItem item = null;
      string itemId = this.ParametersHelper.GetStringParam("SearchPageItemId");

      // A null id, or a string that ID.IsID does not accept as a Sitecore ID, leaves the item null
      // without any database access.
      if (itemId != null && ID.IsID(itemId))
      {
        // The using block disposes the disabler right after GetItem, so security is disabled only
        // for this one lookup.
        using (m_SecurityDisablerFactory.CreateSecurityDisabler())
        {
          item = this.SitecoreContext.GetCurrentDatabase().GetItem(itemId);
        }
      }

      return item;
    }
  }
}
