/*
 * Describes one content source as named entries in the property store: identity, owner, push and
 * edit flags, visibility, security provider references, field mappings and source information. The
 * parameterless constructor seeds defaults through the setters, while the dictionary constructor
 * takes whatever entries it is given. RemoveUnnecessaryProperties then drops the mappings entry
 * when it is empty.
 */
using Aldevel.CloudPlatformClientBase.CloudObjects.Sources;
using Aldevel.Framework.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class CloudSourceConfig : AbstractCloudObject
  {
    public const string SOURCE_EDITABLE_PARAMETER_NAME = "editable";
    public const string SOURCE_ID_PARAMETER_NAME = "id";
    public const string SOURCE_INFORMATION_PARAMETER_NAME = "information";
    public const string SOURCE_MAPPINGS_PARAMETER_NAME = "mappings";
    public const string SOURCE_NAME_PARAMETER_NAME = "name";
    public const string SOURCE_OWNER_PARAMETER_NAME = "owner";
    public const string SOURCE_PUSH_ENABLED_PARAMETER_NAME = "pushEnabled";
    public const string SOURCE_SECURITY_PROVIDER_REFERENCES_PARAMETER_NAME = "securityProviderReferences";
    public const string SOURCE_TYPE_PARAMETER_NAME = "sourceType";
    public const string SOURCE_VISIBILITY_PARAMETER_NAME = "sourceVisibility";

    /// <summary>
    /// Reads as false when absent, although a config made with the parameterless constructor stores
    /// true.
    /// </summary>
    public bool Editable
    {
      get
      {
        return GetProperty(SOURCE_EDITABLE_PARAMETER_NAME, false);
      }

      set
      {
        SetProperty(SOURCE_EDITABLE_PARAMETER_NAME, value);
      }
    }

    public string Id
    {
      get
      {
        return GetProperty(SOURCE_ID_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_ID_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Each read builds a new SourceInformation from the stored dictionary. When no dictionary is
    /// stored it returns a default whose NumberOfDocuments is 0.
    /// </summary>
    public SourceInformation Information
    {
      get
      {
        SourceInformation information = GetDefaultSourceInformation();
        Dictionary<string, object> informationDictionary = GetProperty(SOURCE_INFORMATION_PARAMETER_NAME, (Dictionary<string, object>)null);

        if (informationDictionary != null)
        {
          information = new SourceInformation(informationDictionary);
        }

        return information;
      }

      set
      {
        SetProperty(SOURCE_INFORMATION_PARAMETER_NAME, value);
      }
    }

    public IEnumerable<FieldMapping> Mappings
    {
      get
      {
        return GetProperty<IEnumerable<FieldMapping>>(SOURCE_MAPPINGS_PARAMETER_NAME, new List<FieldMapping>());
      }

      set
      {
        SetProperty(SOURCE_MAPPINGS_PARAMETER_NAME, value);
      }
    }

    public string Name
    {
      get
      {
        return GetProperty(SOURCE_NAME_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_NAME_PARAMETER_NAME, value);
      }
    }

    public string Owner
    {
      get
      {
        return GetProperty(SOURCE_OWNER_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_OWNER_PARAMETER_NAME, value);
      }
    }

    public bool PushEnabled
    {
      get
      {
        return GetProperty(SOURCE_PUSH_ENABLED_PARAMETER_NAME, false);
      }

      set
      {
        SetProperty(SOURCE_PUSH_ENABLED_PARAMETER_NAME, value);
      }
    }

    public IList<string> SecurityProviderReferences
    {
      get
      {
        return GetProperty(SOURCE_SECURITY_PROVIDER_REFERENCES_PARAMETER_NAME, new List<string>());
      }

      set
      {
        SetProperty(SOURCE_SECURITY_PROVIDER_REFERENCES_PARAMETER_NAME, value);
      }
    }

    public string SourceType
    {
      get
      {
        return GetProperty(SOURCE_TYPE_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_TYPE_PARAMETER_NAME, value);
      }
    }

    public string SourceVisibility
    {
      get
      {
        return GetProperty(SOURCE_VISIBILITY_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(SOURCE_VISIBILITY_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Seeds no defaults, so missing entries read as the getters' fallbacks. For example, Editable
    /// and PushEnabled read false here.
    /// </summary>
    public CloudSourceConfig(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }

    /// <summary>
    /// Stores a starting value for each of these entries, including an empty mappings list, which
    /// RemoveUnnecessaryProperties later removes if nothing is added.
    /// </summary>
    public CloudSourceConfig()
    {
      Editable = true;
      Mappings = new List<FieldMapping>();
      Name = "";
      PushEnabled = true;
      SecurityProviderReferences = new List<string>();
      SourceType = "SITECORE";
      SourceVisibility = "SECURED";
    }

    /// <summary>
    /// Removes the mappings entry only when the list is empty. A non-empty list is kept as it is.
    /// </summary>
    public void RemoveUnnecessaryProperties()
    {
      if (!Mappings.Any())
      {
        Remove(SOURCE_MAPPINGS_PARAMETER_NAME);
      }
    }


    private SourceInformation GetDefaultSourceInformation()
    {
      return new SourceInformation {
        NumberOfDocuments = 0
      };
    }
  }
}
