/*
 * Adapts Sitecore MVC RenderingParameters to IRenderingParameters, passing lookups, containment
 * checks and enumeration to the wrapped collection. ToDictionary takes a snapshot of the current
 * pairs into a new dictionary.
 */
using System.Collections;
using System.Collections.Generic;

using Aldevel.Framework.CNL;

using Sitecore.Mvc.Presentation;

namespace Aldevel.Framework.Renderings
{
  public class RenderingParametersWrapper : IRenderingParameters
  {
    private readonly RenderingParameters m_Parameters;

    public string this[string p_ParameterName]
    {
      get { return m_Parameters[p_ParameterName]; }
    }

    public RenderingParametersWrapper(RenderingParameters p_Parameters)
    {
      Precondition.NotNull(p_Parameters, () => p_Parameters);

      m_Parameters = p_Parameters;
    }

    public bool Contains(string p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return m_Parameters.Contains(p_ParameterName);
    }

    public IDictionary<string, string> ToDictionary()
    {
      var _Dictionary = new Dictionary<string, string>();
      // Enumerates through this wrapper's explicit interface enumerator. Assigning through the
      // indexer means a repeated key keeps its last value instead of throwing.
      foreach (var _Property in this)
      {
        _Dictionary[_Property.Key] = _Property.Value;
      }

      return _Dictionary;
    }

    /// <summary>
    /// This is an explicit implementation, so the typed enumerator can only be reached through the
    /// interface, as the foreach above does.
    /// </summary>
    IEnumerator<KeyValuePair<string, string>> IEnumerable<KeyValuePair<string, string>>.GetEnumerator()
    {
      return m_Parameters.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_Parameters.GetEnumerator();
    }
  }
}
