using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Scopes
{
  /// <summary>
  /// Model for a Sitecore instance filter rendering, whose only extra check is that the component
  /// has a data source.
  /// </summary>
  public class SitecoreInstanceFilterModel<TSitecoreInstanceFilterProperties> : BaseModelWithProperties<TSitecoreInstanceFilterProperties>, ISitecoreInstanceFilterModel<TSitecoreInstanceFilterProperties>
    where TSitecoreInstanceFilterProperties : SitecoreInstanceFilterProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Registered as a factory, so the validator is built only when validation runs.
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
