/*
 * Binds the omnibox result list to its properties type and, once properties are set, registers one
 * validator that checks the component's data source.
 */
using Aldevel.UI.Components.ModelProperties.ResultsList;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.ResultsList
{
  public class OmniboxResultListModel : OmniboxResultListModel<OmniboxResultListProperties>, IOmniboxResultListModel
  {
  }

  public class OmniboxResultListModel<TOmniboxResultListProperties> : BaseModelWithProperties<TOmniboxResultListProperties>, IOmniboxResultListModel<TOmniboxResultListProperties>
    where TOmniboxResultListProperties : OmniboxResultListProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
