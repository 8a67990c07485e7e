/*
 * Declares reading string values into a readable model type that must have a public parameterless
 * constructor.
 */
using System.Collections.Generic;
using Aldevel.UI.Components.Validation;

namespace Aldevel.UI.Components.SitecoreProperties
{
  public interface IPropertiesReader
  {
    T Read<T>(IDictionary<string, string> p_Properties, ISerializationContext p_SerializationContext)
      where T : IReadableModel, new();
  }
}
