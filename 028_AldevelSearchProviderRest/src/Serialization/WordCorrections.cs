/*
 * List view that wraps each raw element of a JSON array as a WordCorrection. An element that is
 * not a string-keyed dictionary is passed to the WordCorrection constructor as null content.
 */
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class WordCorrections : ListWrapper<WordCorrection>
  {
    // Constructors ------------------------------------------------------------
    public WordCorrections(IList p_Content)
      : base(p_Content)
    {
    }
    
    // Overrides ---------------------------------------------------------------
    protected override WordCorrection ConvertValue(object p_Value)
    {
      return new WordCorrection(p_Value as IDictionary<string, object>);
    }
  }
}
