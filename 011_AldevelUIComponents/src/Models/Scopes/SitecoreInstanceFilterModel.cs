using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.Serialization;

using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Scopes
{
  public class SitecoreInstanceFilterModel : SitecoreInstanceFilterModel<SitecoreInstanceFilterProperties>, ISitecoreInstanceFilterModel
  {
  }

  public class SitecoreInstanceFilterModel<TSitecoreInstanceFilterProperties> : BaseModelWithProperties<TSitecoreInstanceFilterProperties>, ISitecoreInstanceFilterModel<TSitecoreInstanceFilterProperties>
    where TSitecoreInstanceFilterProperties : SitecoreInstanceFilterProperties, new()
  {
    /// <summary>
    /// The data source check is this model's only validator; it adds nothing else to its base.
    /// </summary>
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
