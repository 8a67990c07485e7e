/*
 * Adds search page templates to the insert options offered on one configured root item. When the
 * item's full path matches AllowSearchPageRootPath, ignoring case, it looks up two fixed template
 * IDs in the item's database. It logs each template that is found and warns about each one that is
 * missing. Found templates are then appended to the masters list unless a master with the same ID
 * is already there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.Data.Items;
using Sitecore.Pipelines.GetMasters;

namespace Aldevel.UI.PipelineProcessors.GetMasters
{
  /// <summary>
  /// Add AldevelAdvancedSearchPage masters on the "/sitecore/content" item.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AllowSearchPageProcessor
  {
    #region Constants

    /// <summary>
    /// Default root; the configurable property below can override it.
    /// </summary>
    private const string DEFAULT_CONTENT_PATH = "/sitecore/content";

    #endregion

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Compared by exact full path, ignoring case. With the default, "/Sitecore/Content" matches
    /// but "/sitecore/content/Home" does not.
    /// </summary>
    public string AllowSearchPageRootPath { get; set; }

    public AllowSearchPageProcessor()
    {
      AllowSearchPageRootPath = DEFAULT_CONTENT_PATH;
    }

    /// <summary>
    /// Process the current item.
    /// </summary>
    /// <param name="p_Args">The processed item.</param>
    public void Process(GetMastersArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      // The item is wrapped so its path and database go through the framework's item abstraction.
      var currentItem = new ItemWrapper(p_Args.Item);
      // Only add templates on a new instance placed on "/sitecore/content/" to not clutter the screen of every Sitecore admin instance.
      if (StringUtilities.EqualsIgnoreCase(currentItem.Paths.FullPath, AllowSearchPageRootPath))
      {
        // The lookup runs only for the matching root, so other items cost no database reads.
        var searchPageTemplates = GetSearchPageTemplates(currentItem.Database);

        AddTemplatesToMastersList(p_Args.Masters, searchPageTemplates);
      }

      s_Logger.TraceExiting("Process");
    }

    private IEnumerable<IItem> GetSearchPageTemplates(Framework.Databases.IDatabaseWrapper p_Database)
    {
      // Fixed template IDs, looked up in order in the current item's database.
      string[] templateIds =
        {
          "{D0B70D73-C95B-4B8F-B7A6-EBA91CBC8301}",
          "{662A73DD-E891-455A-B3B4-B50819FCE205}"
        };

      var searchPageTemplates = new List<IItem>();
      foreach (var templateId in templateIds)
      {
        var searchPageTemplate = p_Database.GetItem(templateId);
        // A missing template is skipped with a warning rather than failing the pipeline, so zero,
        // one or two templates may be returned.
        if (searchPageTemplate != null)
        {
          s_Logger.Trace("Adding template \"{0}\" to masters list.", searchPageTemplate.Paths.FullPath);
          searchPageTemplates.Add(searchPageTemplate);
        }
        else
        {
          s_Logger.Warn("The Aldevel search page template is not found with id: \"{0}\". If the page is not required, the current pipeline processor could be disabled.", templateId);
        }
      }

      return searchPageTemplates;
    }

    private void AddTemplatesToMastersList(IList<Item> p_MastersList, IEnumerable<IItem> p_Templates)
    {
      foreach (var template in p_Templates)
      {
        // Matches on the GUID string, so a template already offered as a master is not added a
        // second time.
        if (p_MastersList.Any(master => master.ID.Guid.ToString() == template.ID.Guid.ToString()) == false)
        {
          // The masters list holds raw Sitecore items, so the wrapped item's underlying item is
          // added.
          p_MastersList.Add(template.SitecoreItem);
        }
      }
    }
  }
}
