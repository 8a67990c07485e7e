/*
 * Rendering properties shaped like IRenderingParameters: string pairs, indexer lookup, a
 * containment test and a dictionary form.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Renderings
{
  public interface IRenderingProperties : IEnumerable<KeyValuePair<string, string>>
  {
    string this[string p_ParameterName] { get; }

    bool Contains( string p_ParameterName );

    IDictionary<string, string> ToDictionary();
  }
}
