/*
 * Describes a template: ID, name, fields, base templates given as further ITemplateItem values,
 * and the wrapped Sitecore TemplateItem.
 */
using System.Collections.Generic;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
  public interface ITemplateItem
  {
    IEnumerable<ITemplateItem> BaseTemplates { get; }
    ID ID { get; }
    IEnumerable<ITemplateFieldItem> Fields { get; }
    string Name { get; }
    TemplateItem SitecoreTemplateItem { get; }
  }
}
