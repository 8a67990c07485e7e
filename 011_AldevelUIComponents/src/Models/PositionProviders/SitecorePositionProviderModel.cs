/*
 * Binds the Sitecore position provider to its properties type. Once properties are set, it runs
 * the base setup and then registers a validator that checks tracking is active.
 */
using Aldevel.UI.Components.ModelProperties.PositionProviders;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.PositionProviders;

namespace Aldevel.UI.Components.Models.PositionProviders
{
  public class SitecorePositionProviderModel : SitecorePositionProviderModel<SitecorePositionProviderProperties>, ISitecorePositionProviderModel
  {
  }

  public class SitecorePositionProviderModel<TProperties> : BaseModelWithProperties<TProperties>, ISitecorePositionProviderModel<TProperties>
    where TProperties : SitecorePositionProviderProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      // Keeps the base class's initialization work and runs it before the tracking validator is
      // added.
      base.OnPropertiesInitialized();

      AddOnValidationHandler(() => new TrackingActiveValidator());
    }
  }
}
