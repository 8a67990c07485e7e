/*
 * Read-only rendering parameters as string pairs, with indexer lookup, a containment test and
 * conversion to a dictionary.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Renderings
{
  public interface IRenderingParameters : IEnumerable<KeyValuePair<string, string>>
  {
    string this[string p_ParameterName] { get; }

    bool Contains(string p_ParameterName);

    IDictionary<string, string> ToDictionary();
  }
}
