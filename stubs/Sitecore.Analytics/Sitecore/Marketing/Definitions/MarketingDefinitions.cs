// Stand-in for the host's marketing definition managers: the page event definitions, read from the page event definition items.
using System.Collections.Generic;
using System.Linq;
using Sitecore.Analytics.Data.Items;
using Sitecore.Marketing.Definitions.PageEvents;

namespace Sitecore.Marketing.Definitions
{
  public class MarketingDefinitions
  {
    private readonly DefinitionItems m_DefinitionItems;

    public MarketingDefinitions(DefinitionItems definitionItems)
    {
      m_DefinitionItems = definitionItems;
    }

    public IEnumerable<IPageEventDefinition> PageEvents => m_DefinitionItems.AllPageEvents.Select(item => new PageEventDefinition(item.ID.Guid, item.NameField)).ToList();
  }
}
