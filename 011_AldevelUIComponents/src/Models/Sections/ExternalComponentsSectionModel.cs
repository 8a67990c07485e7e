/*
 * Binds the external components section to its properties type and, once properties are set,
 * registers a data-source validator and a validator for the section's properties.
 */
using Aldevel.UI.Components.ModelProperties.Sections;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.Sections;

namespace Aldevel.UI.Components.Models.Sections
{
  public class ExternalComponentsSectionModel : ExternalComponentsSectionModel<ExternalComponentsSectionProperties>, IExternalComponentsSectionModel
  {
  }

  public class ExternalComponentsSectionModel<TExternalComponentsSectionProperties> : BaseModelWithProperties<TExternalComponentsSectionProperties>, IExternalComponentsSectionModel<TExternalComponentsSectionProperties>
    where TExternalComponentsSectionProperties : ExternalComponentsSectionProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      // The properties validator receives only Properties and no labels.
      AddOnValidationHandler(() => new ExternalComponentSectionPropertiesValidator(Properties));
    }
  }
}
