/*
 * Names one source by id and name, and is the element type of CloudFieldConfig.Sources. Both
 * values live in the inherited property store and read as empty strings when absent.
 */
using Aldevel.Framework.Serialization;

using System.Collections.Generic;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class FieldSourceMapping : AbstractCloudObject
  {
    public const string ID_PROPERTY_NAME = "id";
    public const string NAME_PROPERTY_NAME = "name";

    public string Id
    {
      get
      {
        return GetProperty(ID_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(ID_PROPERTY_NAME, value);
      }
    }

    public string Name
    {
      get
      {
        return GetProperty(NAME_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(NAME_PROPERTY_NAME, value);
      }
    }

    public FieldSourceMapping()
    { }

    /// <summary>
    /// Takes the given dictionary as its initial entries.
    /// </summary>
    public FieldSourceMapping(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }
  }
}
