using System;
using System.Linq;

namespace Aldevel.SearchProvider.InboundFilters
{
  public partial class ExcludeAldevelDataSourceItemsInboundFilter
  {
    /// <summary>
    /// Template IDs compare as GUIDs, with or without braces.
    /// </summary>
    private bool ItemIsNotInIgnoredList(string p_TemplateId)
    {
      Guid templateId;
      return !Guid.TryParse(p_TemplateId, out templateId) || !m_TemplateIdsToIgnore.Any(ignoredId => Guid.Parse(ignoredId) == templateId);
    }
  }
}
