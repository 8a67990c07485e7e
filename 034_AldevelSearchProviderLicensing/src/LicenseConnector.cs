/*
 * Wraps one connector entry of a license as a typed object exposing its type name and whether it
 * is allowed; License.Connectors yields these.
 */
using Aldevel.Framework.Serialization;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Licensing
{
  public class LicenseConnector : AbstractCloudObject, ILicenseConnectorDetails
  {
    private const string TYPE_PROPERTY_NAME = "type";
    private const string ALLOWED_PROPERTY_NAME = "allowed";

    public string Type
    {
      get
      {
        return GetProperty( TYPE_PROPERTY_NAME, "" );
      }

      internal set
      {
        SetProperty( TYPE_PROPERTY_NAME, value );
      }
    }

    public bool Allowed
    {
      get
      {
        // A connector without an "allowed" key is treated as not allowed.
        return GetProperty( ALLOWED_PROPERTY_NAME, false );
      }

      internal set
      {
        SetProperty( ALLOWED_PROPERTY_NAME, value );
      }
    }

    public LicenseConnector()
    {
    }

    public LicenseConnector(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }
  }
}
