/*
 * Smart snippet suggestions model in generic and closed form.
 */
using Aldevel.UI.Components.ModelProperties.Components;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Components
{
  public class SmartSnippetSuggestionsModel : SmartSnippetSuggestionsModel<SmartSnippetSuggestionsProperties>, ISmartSnippetSuggestionsModel { }

  public class SmartSnippetSuggestionsModel<TSmartSnippetSuggestionsProperties> : BaseModelWithProperties<TSmartSnippetSuggestionsProperties>, ISmartSnippetSuggestionsModel<TSmartSnippetSuggestionsProperties> where TSmartSnippetSuggestionsProperties : SmartSnippetSuggestionsProperties, new()
  {
    /// <summary>
    /// Registers a single factory, so the data source validator is created only when validation
    /// runs and sees the model's state at that point.
    /// </summary>
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
