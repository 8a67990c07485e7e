/*
 * Adapts a NameValueCollection of sublayout parameters to IRenderingParameters by projecting each
 * key into a key/value pair, which the typed enumerator and ToDictionary both use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Renderings
{
  public class SublayoutParametersWrapper : IRenderingParameters
  {
    private readonly NameValueCollection m_Parameters;

    public string this[string p_ParameterName]
    {
      get { return m_Parameters[p_ParameterName]; }
    }

    public SublayoutParametersWrapper(NameValueCollection p_Parameters)
    {
      Precondition.NotNull(p_Parameters, () => p_Parameters);

      m_Parameters = p_Parameters;
    }

    public bool Contains(string p_ParameterName)
    {
      Precondition.NotEmpty(p_ParameterName, () => p_ParameterName);

      // Matching uses case-sensitive string.Equals over every key, while a NameValueCollection
      // indexer lookup ignores case by default.
      return m_Parameters.AllKeys.Any(key => key.Equals(p_ParameterName));
    }

    public IDictionary<string, string> ToDictionary()
    {
      // The instance ToDictionary takes no arguments, so this call resolves to the LINQ extension
      // over the typed enumerator below.
      return this.ToDictionary(item => item.Key, item => item.Value);
    }

    public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
    {
      // Values are read through the indexer, so a key with several values yields them joined by
      // commas.
      return m_Parameters.AllKeys.Select(item => new KeyValuePair<string, string>(item, m_Parameters[item])).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      // The non-generic enumerator of a NameValueCollection yields keys as strings, not pairs.
      return m_Parameters.GetEnumerator();
    }
  }
}
