/*
 * Holds one mapping entry of a source or a field, as five string properties: content, extraction
 * method, field name, id and type. Each is read from and written to the inherited property store
 * under its constant key, and reads as an empty string when absent. It is built empty or from an
 * existing dictionary, and CloudSourceConfig and FieldMappings expose lists of it.
 */
using Aldevel.Framework.Serialization;

using System;
using System.Collections.Generic;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class FieldMapping : AbstractCloudObject
  {
    /// <summary>
    /// Keys of this object's entries in the property store.
    /// </summary>
    public const string MAPPING_CONTENT_PROPERTY_NAME = "content";
    public const string MAPPING_EXTRACTION_METHOD_PROPERTY_NAME = "extractionMethod";
    public const string MAPPING_FIELD_NAME_PROPERTY_NAME = "fieldName";
    public const string MAPPING_ID_PROPERTY_NAME = "id";
    public const string MAPPING_TYPE_PROPERTY_NAME = "type";

    public string Content
    {
      get
      {
        return GetProperty(MAPPING_CONTENT_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(MAPPING_CONTENT_PROPERTY_NAME, value);
      }
    }

    public string ExtractionMethod
    {
      get
      {
        return GetProperty(MAPPING_EXTRACTION_METHOD_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(MAPPING_EXTRACTION_METHOD_PROPERTY_NAME, value);
      }
    }

    public string FieldName
    {
      get
      {
        return GetProperty(MAPPING_FIELD_NAME_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(MAPPING_FIELD_NAME_PROPERTY_NAME, value);
      }
    }

    public string Id
    {
      get
      {
        return GetProperty(MAPPING_ID_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(MAPPING_ID_PROPERTY_NAME, value);
      }
    }

    public string Type
    {
      get
      {
        return GetProperty(MAPPING_TYPE_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(MAPPING_TYPE_PROPERTY_NAME, value);
      }
    }

    public FieldMapping()
    { }

    /// <summary>
    /// Takes the given dictionary as its initial entries, so the getters show whatever keys it
    /// contains.
    /// </summary>
    public FieldMapping(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }
  }
}
