/*
 * Describes a template and its inheritance: base templates or their IDs, an inherits-from check by
 * ID, and fields with or without base fields.
 */
using System.Collections.Generic;
using Sitecore.Data;

namespace Aldevel.Framework.Templates
{
  public interface ITemplate
  {
    string ID { get; }

    string Name { get; }

    ID StandardValueHolderId { get; }

    bool InheritsFrom(string p_TemplateId);


    IEnumerable<ITemplate> GetBaseTemplates();

    IEnumerable<ID> GetBaseTemplateIds();

    IEnumerable<ITemplateField> GetFields(bool p_IncludeBaseFields);
  }
}
