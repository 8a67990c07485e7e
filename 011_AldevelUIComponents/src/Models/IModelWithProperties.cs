/*
 * Exposes typed properties; the out parameter makes the interface covariant, and new() requires a
 * public parameterless constructor.
 */
using Aldevel.UI.Components.ModelProperties;

namespace Aldevel.UI.Components.Models
{
  public interface IModelWithProperties<out TModelProperties> where TModelProperties : class, IModelProperties, new()
  {
    TModelProperties Properties { get; }
  }
}
