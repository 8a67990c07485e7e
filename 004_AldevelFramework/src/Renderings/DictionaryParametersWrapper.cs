/*
 * Presents a plain string dictionary through IRenderingParameters, the same parameter view that
 * other wrappers build over Sitecore and sublayout collections. Reads go to the wrapped
 * dictionary, so later changes to it show through; ToDictionary returns a separate copy.
 */
using System.Collections;
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Renderings
{
  public class DictionaryParametersWrapper : IRenderingParameters
  {
    private readonly IDictionary<string, string> m_Parameters;

    public string this[string p_ParameterName]
    {
      get
      {
        string _ParameterValue;
        if (m_Parameters.TryGetValue(p_ParameterName, out _ParameterValue))
        {
          return _ParameterValue;
        }

        // A missing name returns an empty string rather than null or an exception, so only
        // Contains can tell a missing parameter from an empty one.
        return "";
      }
    }

    public DictionaryParametersWrapper(IDictionary<string, string> p_Parameters)
    {
      Precondition.NotNull(p_Parameters, () => p_Parameters);

      m_Parameters = p_Parameters;
    }

    public bool Contains(string p_ParameterName)
    {
      // Empty names fail the precondition here, although the indexer accepts them.
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      return m_Parameters.ContainsKey(p_ParameterName);
    }

    public IDictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>(m_Parameters);
    }

    public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
    {
      return m_Parameters.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_Parameters.GetEnumerator();
    }
  }
}
