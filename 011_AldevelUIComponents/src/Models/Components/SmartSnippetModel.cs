/*
 * Smart snippet model in generic and closed form. Once properties are initialized, it registers a
 * data source validator that is built from this model.
 */
using Aldevel.UI.Components.ModelProperties.Components;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Components
{
  public class SmartSnippetModel : SmartSnippetModel<SmartSnippetProperties>, ISmartSnippetModel { }

  public class SmartSnippetModel<TSmartSnippetProperties> : BaseModelWithProperties<TSmartSnippetProperties>, ISmartSnippetModel<TSmartSnippetProperties> where TSmartSnippetProperties : SmartSnippetProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
