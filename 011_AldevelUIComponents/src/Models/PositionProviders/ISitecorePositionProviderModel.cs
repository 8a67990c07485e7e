/*
 * The Sitecore position provider model takes typed properties from T, which must derive from
 * SitecorePositionProviderProperties and have a parameterless constructor.
 */
using Aldevel.UI.Components.ModelProperties.PositionProviders;

namespace Aldevel.UI.Components.Models.PositionProviders
{
  public interface ISitecorePositionProviderModel : ISitecorePositionProviderModel<SitecorePositionProviderProperties>
  {
  }

  public interface ISitecorePositionProviderModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : SitecorePositionProviderProperties, new()
  {
  }
}
