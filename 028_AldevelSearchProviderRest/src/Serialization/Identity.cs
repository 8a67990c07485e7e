/*
 * Read-only typed view over a JSON-style dictionary that describes an identity, exposing its
 * "name", "provider" and "type" entries as strings. Each getter goes through ReadAs, so a missing
 * key or a non-string value reads as null. The parameterless constructor wraps a new empty
 * dictionary.
 */
using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.Collections;

namespace Aldevel.SearchProvider.Rest.Serialization
{
  public class Identity : JsonDictionaryWrapper
  {
    // Properties --------------------------------------------------------------
    public string Name
    {
      get
      {
        return ReadAs<string>("name");
      }
    }

    public string Provider
    {
      get
      {
        return ReadAs<string>("provider");
      }
    }

    public string Type
    {
      get
      {
        return ReadAs<string>("type");
      }
    }

    // Constructors ------------------------------------------------------------
    public Identity()
      : this(new Dictionary<string, object>())
    {
    }

    public Identity(IDictionary<string, object> p_Content)
      : base(p_Content)
    {
    }
  }
}
