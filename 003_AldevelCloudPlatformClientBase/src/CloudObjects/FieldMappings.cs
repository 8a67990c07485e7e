/*
 * Groups the mappings that belong to one source, identified by its id and name, and is the element
 * type of CloudFieldConfig.Mappings. The id and name read as empty strings when absent. The
 * mappings list reads as a new empty list when absent.
 */
using Aldevel.Framework.Serialization;

using System.Collections.Generic;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class FieldMappings : AbstractCloudObject
  {
    /// <summary>
    /// Keys of this object's entries in the property store.
    /// </summary>
    public const string SOURCE_ID_PROPERTY_NAME = "sourceId";
    public const string SOURCE_NAME_PROPERTY_NAME = "sourceName";
    public const string MAPPINGS_PROPERTY_NAME = "mappings";

    public string SourceId
    {
      get
      {
        return GetProperty(SOURCE_ID_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_ID_PROPERTY_NAME, value);
      }
    }

    public string SourceName
    {
      get
      {
        return GetProperty(SOURCE_NAME_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_NAME_PROPERTY_NAME, value);
      }
    }

    public IEnumerable<FieldMapping> Mappings
    {
      get
      {
        return GetProperty<IEnumerable<FieldMapping>>(MAPPINGS_PROPERTY_NAME, new List<FieldMapping>());
      }

      set
      {
        SetProperty(MAPPINGS_PROPERTY_NAME, value);
      }
    }
    
    public FieldMappings()
    { }

    /// <summary>
    /// Takes the given dictionary as its initial entries.
    /// </summary>
    public FieldMappings(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }
  }
}
