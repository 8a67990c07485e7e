/*
 * Exposes a component's raw properties as a string dictionary.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Components.Models
{
  public interface IModelWithRawProperties
  {
    IDictionary<string, string> RawProperties { get; }
  }
}
