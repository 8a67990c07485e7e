/*
 * Conditions and display settings for a result template: template and field conditions, script,
 * source and layout, plus nullable device flags that hold no value when unset; only
 * TemplateConditions can be set.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.ResultsList
{
  public interface IResultTemplateProperties
  {
    #region Properties

    IEnumerable<string> TemplateConditions { get; set; }
    IDictionary<string, string> FieldConditions { get; }
    IDictionary<string, string> AllConditions { get; }
    string Script { get; }
    string Source { get; }
    bool? Mobile { get; }
    bool? Tablet { get; }
    bool? Desktop { get; }
    string Layout { get; }

    #endregion Properties
  }
}
