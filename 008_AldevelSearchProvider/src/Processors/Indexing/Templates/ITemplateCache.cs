/*
 * Template cache keyed by index name and, within each index, by template ID, so every operation
 * names the index it acts on.
 */
using Aldevel.Framework.Templates;
using Sitecore.Data;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public interface ITemplateCache
  {
    void ClearTemplates(string p_IndexName);

    bool HasTemplate(string p_IndexName, ID p_TemplateId);
    void SetTemplates(string p_IndexName, IEnumerable<ITemplate> p_Templates);
    /// <summary>
    /// The add, update and add-or-update methods each return a bool, so callers can tell whether
    /// the write took place.
    /// </summary>
    bool TryAddOrUpdateTemplate(string p_IndexName, ITemplate p_Template);
    bool TryAddTemplate(string p_IndexName, ITemplate p_Template);

    /// <summary>
    /// Both Try-get methods follow the .NET out-parameter pattern: a false result means nothing
    /// usable was found.
    /// </summary>
    bool TryGetTemplate(string p_IndexName, ID p_TemplateId, out ITemplate p_Template);

    bool TryGetTemplates(string p_IndexName, out IEnumerable<ITemplate> p_Templates);

    bool TryUpdateTemplate(string p_IndexName, ITemplate p_Template);
  }
}
