using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.UI.Helpers;
using Sitecore;
using Sitecore.ContentSearch;
using System;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Aldevel.UI.Rest
{
  /// <summary>
  /// REST Util used to wrap common Sitecore things needed when in a
  /// REST service.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "This class wraps Sitecore's API")]
  [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "Aldevel.UI.REST", Justification = "Using project-wide namespace")]
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class SitecoreRestUtil
  {
    private const string SITECORE_ITEM_URI_ARGUMENT = "sitecoreItemUri";

    /// <summary>
    /// Shared by every call to this static class for the lifetime of the application domain.
    /// </summary>
    static readonly ISitecoreHelper s_SitecoreHelper = new SitecoreHelper();

    /// <summary>
    /// Retrieve the index name required to connect with the Aldevel.
    /// </summary>
    /// <remarks>
    /// <para>Some versions of Sitecore are not Centralized. So we use a different behavior depending on the version.</para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",Justification = "Returned")]
    [Obsolete("Use the IIndexNamesBuilder.BuildSourceName() method instead. You can retrieve the IIndexNamesBuilder instance by calling SitecoreRestUtil.RetrieveIndexNamesBuilder.")]
    public static string RetrieveIndexSourceName()
    {
      var index = s_SitecoreHelper.GetSearchIndex();
      var configuration = s_SitecoreHelper.GetIndexNamesBuilder(index);
      return configuration.BuildSourceName();
    }

    ///<returns>Returns the Sitecore's context culture</returns>
    public static string GetCurrentCulture()
    {
      // The two-letter ISO code of the context culture, for example "en" for en-US; use
      // GetLanguageName for the full name.
      return Context.Culture.TwoLetterISOLanguageName;
    }

    ///<returns>Returns the Sitecore's context language</returns>
    public static string GetLanguageName()
    {
      return Context.Language.Name;
    }
	    
    /// <summary>
    /// Returns an IIndexNamesBuilder instance corresponding to the current QueryString or context.
    /// </summary>
    /// <param name="p_QueryString">The current query string</param>
    /// <returns>The IIndexNamesBuilder instance</returns>
    public static IIndexNamesBuilder GetIndexNamesBuilderFromQueryStringOrContext(NameValueCollection p_QueryString)
    {
      // The query string itself must not be null, even though the item URI argument inside it may
      // be missing.
      Precondition.NotNull(p_QueryString, () => p_QueryString);

      IIndexable item = GetCurrentIndexableFromQueryString(p_QueryString);
      // Falls back to the default search index when the query string holds no item URI or the item
      // cannot be resolved.
      var index = item != null ? s_SitecoreHelper.GetSearchIndex(item) : s_SitecoreHelper.GetSearchIndex();
      return s_SitecoreHelper.GetIndexNamesBuilder(index);
    }

    ///<returns>Returns the indexable item referenced by the query string, or <c>null</c>.</returns>
    internal static IIndexable GetCurrentIndexableFromQueryString(NameValueCollection p_QueryString)
    {
      var uriString = p_QueryString[SITECORE_ITEM_URI_ARGUMENT];
      IIndexable item = null;

      // A missing, empty or whitespace argument yields null without attempting to parse it.
      if (!String.IsNullOrWhiteSpace(uriString))
      {
        // A URI that fails to parse, or an item absent from its database, also yields null rather
        // than throwing.
        var uri = ItemUri.Parse(uriString);
        if (uri != null)
        {
          var currentItem = Database.GetItem(uri);

          if (currentItem != null)
          {
            item = new SitecoreIndexableItem(currentItem);
          }
        }
      }

      return item;
    }
  }
}
