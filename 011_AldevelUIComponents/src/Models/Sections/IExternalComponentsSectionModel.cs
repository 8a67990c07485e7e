/*
 * Declares the external components section model generically over
 * ExternalComponentsSectionProperties subtypes, and in a closed form that fixes T to that class.
 */
using Aldevel.UI.Components.ModelProperties.Sections;

namespace Aldevel.UI.Components.Models.Sections
{
  public interface IExternalComponentsSectionModel : IExternalComponentsSectionModel<ExternalComponentsSectionProperties>
  {
  }

  public interface IExternalComponentsSectionModel<out T> : IModelWithProperties<T>, IModelWithRawProperties, IBaseComponentModel
    where T : ExternalComponentsSectionProperties, new()
  {
  }
}
