/*
 * Finds templates in a database, by ID or for an item, and tells whether an item is itself a
 * template.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Templates
{
  public interface ITemplateManager
  {
    IEnumerable<ITemplate> GetTemplates(IDatabaseWrapper p_Database);

    ITemplate GetTemplate(string p_TemplateId, IDatabaseWrapper p_Database);

    ITemplate GetTemplate(IItem p_Item);

    bool IsTemplate(IItem p_Item);
  }
}
