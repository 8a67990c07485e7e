/*
 * Reads the organization's hosted search pages through a cloud platform client that is built
 * afresh on each call, from the configuration loaded at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.UI.Controls.Controls.BaseControls;

namespace Aldevel.UI.Controls.Helpers
{
  /// <summary>
  /// Reads the organization's hosted search pages from the cloud platform.
  /// </summary>
  public class PlatformResourcesRetriever : IPlatformResourcesRetriever
  {
    public IEnumerable<IListItem> GetHostedSearchPageItems()
    {
      var client = new CloudPlatformClientFactory().GetCloudPlatformClient(new CloudPlatformConfigurationLoader().GetCloudPlatformConfiguration());
      // ToList queries the platform right away, so the caller gets a fixed list, with each page's
      // name as header and its ID as value.
      return client.GetHostedSearchPages().Select(page => new AldevelListItem { Header = page.Name, Value = page.Id }).ToList();
    }
  }
}
