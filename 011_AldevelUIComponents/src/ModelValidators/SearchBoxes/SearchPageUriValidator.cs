/*
 * Warns, rather than errors, when a search page URI is empty on an item whose template matches the
 * global search box template id. The item is looked up by id in the current database each time
 * AddToReport runs. Items using other templates are never warned about, even when the URI is
 * empty.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.SearchBoxes
{
  public class SearchPageUriValidator : IComponentModelValidator
  {    
    private readonly string m_SearchPageUri;
    private readonly string m_ItemId;
    private readonly ISitecoreContext m_SitecoreContext;

    private const string GLOBAL_SEARCH_BOX_TEMPLATE_ID = "6d0fe651-03c9-43c6-8831-00a4cde05ae7";
    internal const string NO_SEARCH_PAGE_URI = @"The field Search page URI of the Aldevel Global Searchbox must contain a value.";

    /// <summary>
    /// Creates a new SitecoreContextWrapper, while the internal constructor accepts any
    /// ISitecoreContext.
    /// </summary>
    public SearchPageUriValidator(string p_SearchPageUri, string p_ItemId)
      : this(p_SearchPageUri, p_ItemId, new SitecoreContextWrapper())
    {
    }

    internal SearchPageUriValidator(string p_SearchPageUri, string p_ItemId, ISitecoreContext p_SitecoreContext)
    {
      // The URI is not null-checked, because a null or empty URI is the very condition this
      // validator reports.
      Precondition.NotNull(() => p_SitecoreContext);
      Precondition.NotNull(() => p_ItemId);

      m_SearchPageUri = p_SearchPageUri;
      m_ItemId = p_ItemId;
      m_SitecoreContext = p_SitecoreContext;
    }

    public void AddToReport(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(() => p_ErrorReport);

      string templateId = m_SitecoreContext.GetCurrentDatabase().GetItem(m_ItemId).TemplateID;
      // Template ids are compared ignoring case, so upper-case and lower-case forms of the same id
      // both match.
      if (string.IsNullOrEmpty(m_SearchPageUri) && templateId.Equals(GLOBAL_SEARCH_BOX_TEMPLATE_ID, System.StringComparison.OrdinalIgnoreCase))
      {
        p_ErrorReport.AddWarning(NO_SEARCH_PAGE_URI);
      }
    }
  }
}
