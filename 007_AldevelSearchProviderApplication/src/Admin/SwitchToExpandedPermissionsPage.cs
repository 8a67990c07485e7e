/*
 * Admin Web Forms page that lets a user authorize the security provider swap for a chosen group of
 * cloud indexes. Indexes are grouped by the security provider name their name builder produces. A
 * group is offered only if at least one of its indexes has a conversion helper ready to authorize
 * the swap. OnLoad fills the drop-down on the first request and toggles the list or empty-state
 * panel on every request. The click handler then marks every index in the selected group as
 * swap-authorized and shows a confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI.WebControls;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Utils.SecurityProviderConversion;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class SwitchToExpandedPermissionsPage : AldevelAdminPage
  {
    /// <summary>
    /// One drop-down entry: the provider name shown as text, plus its indexes, copied into a list
    /// by ToIndexGroup.
    /// </summary>
    private class IndexGroup
    {
      public string SecurityProviderName { get; set; }
      public IList<IProviderIndex> Indexes { get; set; }
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly ISecurityProviderConversionHelperFactory m_SecurityProviderConversionHelperFactory;
    /// <summary>
    /// Lazy caches the group query, not its results: GetIndexGroups returns a deferred query, so
    /// each enumeration of Value fetches and groups the indexes again.
    /// </summary>
    private readonly Lazy<IEnumerable<IndexGroup>> m_IndexGroupsToUpgrade;

    protected Panel SecurityProvidersListSection;
    protected DropDownList SecurityProvidersList;
    protected Panel ListEmptySection;
    protected Label AuthorizationSucceededMessage;

    public SwitchToExpandedPermissionsPage()
      : this(new AldevelIndexFetcher(), new SecurityProviderConversionHelperFactory())
    {
    }

    public SwitchToExpandedPermissionsPage(IAldevelIndexFetcher p_AldevelIndexFetcher,
                                           ISecurityProviderConversionHelperFactory
                                             p_SecurityProviderConversionHelperFactory)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_SecurityProviderConversionHelperFactory, () => p_SecurityProviderConversionHelperFactory);

      this.m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      this.m_SecurityProviderConversionHelperFactory = p_SecurityProviderConversionHelperFactory;

      this.m_IndexGroupsToUpgrade = new Lazy<IEnumerable<IndexGroup>>(this.GetIndexGroups);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // CheckSecurity runs before any control is filled.
      this.CheckSecurity(true);

      if (!this.IsPostBack)
      {
        this.InitializeControls();
      }
      // Runs on postbacks too, before the click handler, which then hides both panels.
      this.SetControlsVisibility();
    }

    protected void OnSwapProvidersClick(object p_Sender, EventArgs p_EventArgs)
    {
      this.SwapProviders();
      this.SecurityProvidersListSection.Visible = false;
      this.ListEmptySection.Visible = false;
      this.AuthorizationSucceededMessage.Text =
        "Authorization succeeded. Continue following the procedure to complete the upgrade.";
    }

    private void InitializeControls()
    {
      // Each IndexGroup's SecurityProviderName becomes the item text that SwapProviders later
      // matches against.
      this.SecurityProvidersList.DataTextField = "SecurityProviderName";
      this.SecurityProvidersList.DataSource = this.m_IndexGroupsToUpgrade.Value;
      this.SecurityProvidersList.DataBind();
    }

    private void SetControlsVisibility()
    {
      var indexGroups = this.m_IndexGroupsToUpgrade.Value;
      var atLeastOneGroupReadyToUpgrade = indexGroups.Any();
      this.SecurityProvidersListSection.Visible = atLeastOneGroupReadyToUpgrade;
      this.ListEmptySection.Visible = !atLeastOneGroupReadyToUpgrade;
    }

    private IEnumerable<IndexGroup> GetIndexGroups()
    {
      var searchProviderIndexes = this.m_AldevelIndexFetcher.GetAldevelSearchIndexes().Cast<IProviderIndex>()
                                      .WhereIsCloud();

      // Grouping keys on BuildSecurityProviderName, so indexes that share a provider name form one
      // entry; for example, three cloud indexes with two distinct names give at most two groups
      // before the readiness filter.
      return (from index in searchProviderIndexes
              group index by index.IndexNamesBuilder.BuildSecurityProviderName()
              into searchProviderGroup
              select ToIndexGroup(searchProviderGroup.Key, searchProviderGroup)
              ).Where(this.IndexGroupIsReadyToUpgrade);
    }

    private bool IndexGroupIsReadyToUpgrade(IndexGroup p_IndexGroup)
    {
      var availableConversions = from index in p_IndexGroup.Indexes
                                 select this.GetConversionHelper(index);
      // One ready helper is enough for the whole group to qualify.
      return availableConversions.Any(conversion => conversion.IsReadyToAuthorizeSwap());
    }

    private ISecurityProviderConversionHelper GetConversionHelper(IProviderIndex p_Index)
    {
      return this.m_SecurityProviderConversionHelperFactory.GetSecurityProviderConversionHelper(p_Index.Name);
    }

    private static IndexGroup ToIndexGroup(string p_SecurityProviderName, IEnumerable<IProviderIndex> p_Indexes)
    {
      return new IndexGroup
               {
                 SecurityProviderName = p_SecurityProviderName,
                 Indexes = p_Indexes.ToList()
               };
    }

    private void SwapProviders()
    {
      // Rebuilds the groups instead of reading the bound data source, and matches the selected
      // item's text exactly against each provider name.
      this.GetIndexGroups().Where(group => group.SecurityProviderName.Equals(this.SecurityProvidersList.SelectedItem.Text))
        .ForEach(group => this.SetSwapAuthorizedForIndexes(group.Indexes));
    }

    /// <summary>
    /// Authorizes every index in the group, including those whose helper was not reported ready.
    /// </summary>
    private void SetSwapAuthorizedForIndexes(IEnumerable<IProviderIndex> p_Indexes)
    {
      (from index in p_Indexes
       select this.GetConversionHelper(index)
        ).ForEach(conversionHelper => conversionHelper.SetSwapAuthorized());
    }
  }
}
