/*
 * Shows each search index as a pre-checked checkbox on a wizard page, and synchronizes the
 * configuration of the checked indexes when the user moves to the next page. The list is built in
 * CreateChildControls from the index fetcher. On Next, the checked boxes are matched back to
 * indexes by name, the license is refreshed, and each selected index's template cache is cleared
 * and its configuration synchronized. This runs inside a cached-resources period on each index
 * communication. Failures are logged and shown through a literal instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Processors.Indexing.Templates;
using Sitecore.ContentSearch;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class SynchronizeCesConfigurationWizardFormPage : AldevelWizardFormPage
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly ILicenseManager m_LicenseManager;
    private readonly ITemplateCache m_TemplateCache;
    private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;
    protected System.Web.UI.Control IndexList;
    protected Literal SelectAtLeastOneIndexMessageLiteral;
    protected Literal SynchronizationErrorMessageLiteral;

    /// <summary>
    /// The default chain uses a new index fetcher and the license manager singleton, then the
    /// template cache singleton and a new cloud client factory.
    /// </summary>
    public SynchronizeCesConfigurationWizardFormPage()
      : this(new AldevelIndexFetcher(), LicenseManagerSingleton.LicenseManager)
    {
    }

    public SynchronizeCesConfigurationWizardFormPage(IAldevelIndexFetcher p_AldevelIndexFetcher, ILicenseManager p_LicenseManager)
      : this(p_AldevelIndexFetcher, p_LicenseManager, TemplateCache.Singleton, new CloudPlatformClientFactory())
    {
    }

    /// <summary>
    /// Each dependency is checked for null before it is stored.
    /// </summary>
    internal SynchronizeCesConfigurationWizardFormPage(IAldevelIndexFetcher p_AldevelIndexFetcher, ILicenseManager p_LicenseManager, ITemplateCache p_TemplateCache, ICloudPlatformClientFactory p_CloudPlatformClientFactory)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);
      Precondition.NotNull(p_TemplateCache, () => p_TemplateCache);
      Precondition.NotNull(p_CloudPlatformClientFactory, () => p_CloudPlatformClientFactory);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_LicenseManager = p_LicenseManager;
      m_TemplateCache = p_TemplateCache;
      m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Both messages start hidden on every load and are only shown again by
      // ActivePageChangingToNextPage in the same request.
      SelectAtLeastOneIndexMessageLiteral.Visible = false;
      SynchronizationErrorMessageLiteral.Visible = false;
    }

    /// <summary>
    /// Returns false, with the matching message shown, when no index is checked or when the license
    /// refresh or synchronization throws. Returns true only after both finish.
    /// </summary>
    public override bool ActivePageChangingToNextPage()
    {
      bool success = false;
      var selectedIndexes = GetSelectedIndexes().ToList();

      if (selectedIndexes.Any())
      {
        try
        {
          // The license is refreshed before synchronizing, so an exception here stops the
          // synchronization from starting at all.
          RetrieveLicenseFromCloud();
          SynchronizeCesConfiguration(selectedIndexes);
          success = true;
        }
        catch (Exception ex)
        {
          s_Logger.Error(ex.Message, ex);
          SynchronizationErrorMessageLiteral.Visible = true;
        }
      }
      else
      {
        SelectAtLeastOneIndexMessageLiteral.Visible = true;
      }
      return success;
    }

    protected override void CreateChildControls()
    {
      // The list items are appended to IndexList before the base builds its children.
      var indexNames = GetIndexNames();
      AppendIndexItems(IndexList, indexNames);

      base.CreateChildControls();
    }

    private IEnumerable<string> GetIndexNames()
    {
      return m_AldevelIndexFetcher.GetAldevelSearchIndexes().Select(aldevelSearchIndex => aldevelSearchIndex.Name);
    }

    private void AppendIndexItems(System.Web.UI.Control p_List, IEnumerable<string> p_IndexNames)
    {
      foreach (string name in p_IndexNames)
      {
        p_List.Controls.Add(CreateIndexListItemControl(name));
      }
    }


    private Aldevel.SearchProvider.Applications.HtmlControls.ListItem CreateIndexListItemControl(string p_IndexName)
    {
      // GetUniqueID derives the checkbox ID from the index name. Each box starts checked, so by
      // default every index is selected.
      string uniqueId = Sitecore.Web.UI.HtmlControls.Control.GetUniqueID(p_IndexName);
      var listItem = new Aldevel.SearchProvider.Applications.HtmlControls.ListItem();
      var checkbox = new Checkbox { ID = uniqueId, Header = p_IndexName, Checked = true };
      listItem.Controls.Add(checkbox);
      return listItem;
    }

    /// <summary>
    /// Works back from the checkbox Header text to the index of the same name. Unchecked boxes,
    /// empty headers and names no longer returned by the fetcher are skipped. When names repeat,
    /// FirstOrDefault picks the first matching index.
    /// </summary>
    private IEnumerable<ISearchIndex> GetSelectedIndexes()
    {
      var allIndexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes().ToList();
      var wantedIndexes = new List<ISearchIndex>();

      foreach (var container in IndexList.Controls.OfType<Aldevel.SearchProvider.Applications.HtmlControls.ListItem>())
      {
        foreach (var listItemCheckbox in container.Controls.OfType<Checkbox>())
        {
          if (listItemCheckbox.Checked)
          {
            string indexName = listItemCheckbox.Header;
            if (!string.IsNullOrEmpty(indexName))
            {
              ISearchIndex wantedIndex = allIndexes.FirstOrDefault(searchIndex => searchIndex.Name == indexName);
              if (wantedIndex != null)
              {
                wantedIndexes.Add(wantedIndex);
              }
            }
          }
        }
      }

      return wantedIndexes;
    }

    private void SynchronizeCesConfiguration(IEnumerable<ISearchIndex> p_SelectedIndexes)
    {
      // The communication-level setup runs over the configurations returned by
      // GetDistinctIndexByCommunication, not over every selected index.
      var indexConfigurations = m_AldevelIndexFetcher.GetDistinctIndexByCommunication(p_SelectedIndexes);

      try
      {
        indexConfigurations.ForEach(index =>
        {
          // Clearing the cached periods before starting a new one means the new period does not
          // begin from earlier cached state.
          index.IndexCommunication.ClearCachedPeriods();
          index.IndexCommunication.BeginCachedResourcesPeriod();
        });

        foreach (var providerSearchIndex in p_SelectedIndexes)
        {
          // The template cache is cleared by index name for every selected index, including ones
          // that are not IProviderIndex.
          m_TemplateCache.ClearTemplates(providerSearchIndex.Name);

          // Only indexes that implement IProviderIndex get their setup requirements invalidated
          // and their configuration synchronized. The invalidation comes first so that the
          // synchronization re-evaluates them.
          var index = providerSearchIndex as IProviderIndex;
          if (index != null)
          {
            index.IndexCommunication.InvalidateSetupRequirements();
            index.SynchronizeIndexConfiguration();
          }
        }
      }
      finally
      {
        // The finally block ends the cached period on every configuration even when a
        // synchronization throws. The exception then reaches ActivePageChangingToNextPage.
        indexConfigurations.ForEach(index => index.IndexCommunication.EndCachedResourcesPeriod());
      }
    }

    private void RetrieveLicenseFromCloud()
    {
      m_LicenseManager.ForceUpdateLicense();
    }
  }
}
