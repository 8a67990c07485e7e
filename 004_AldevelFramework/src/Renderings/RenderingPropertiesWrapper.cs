/*
 * Adapts Sitecore MVC RenderingProperties to IRenderingProperties, forwarding lookups, containment
 * checks and enumeration to the wrapped collection. ToDictionary copies the current pairs into a
 * new dictionary that does not change when the properties change.
 */
using System.Collections;
using System.Collections.Generic;

using Aldevel.Framework.CNL;

using Sitecore.Mvc.Presentation;

namespace Aldevel.Framework.Renderings
{
  public class RenderingPropertiesWrapper : IRenderingProperties
  {
    private readonly RenderingProperties m_Properties;

    public string this[string p_ParameterName]
    {
      get { return m_Properties[p_ParameterName]; }
    }

    public RenderingPropertiesWrapper(RenderingProperties p_Properties)
    {
      Precondition.NotNull(p_Properties, () => p_Properties);

      m_Properties = p_Properties;
    }

    public bool Contains(string p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return m_Properties.Contains(p_ParameterName);
    }

    public IDictionary<string, string> ToDictionary()
    {
      var _Dictionary = new Dictionary<string, string>();
      foreach (var _Property in this)
      {
        // Add throws ArgumentException if enumeration yields the same key twice, unlike the
        // indexer assignment that RenderingParametersWrapper uses.
        _Dictionary.Add(_Property.Key, _Property.Value);
      }

      return _Dictionary;
    }

    /// <summary>
    /// This is an explicit implementation, so the foreach in ToDictionary reaches it only through
    /// the interface type.
    /// </summary>
    IEnumerator<KeyValuePair<string, string>> IEnumerable<KeyValuePair<string, string>>.GetEnumerator()
    {
      return m_Properties.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_Properties.GetEnumerator();
    }
  }
}
