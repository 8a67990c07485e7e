/*
 * Bundles the name, type and provider of a security entity into three keyed entries of the base
 * cloud object, each read with an empty-string default argument.
 */
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class UpdateSecurityEntityParameters : AbstractCloudObject
  {
    /// <summary>
    /// The keys are lower-case and private, so other code reaches them only through these
    /// properties.
    /// </summary>
    private const string ENTITY_NAME = "name";
    private const string ENTITY_TYPE = "type";
    private const string SECURITY_PROVIDER_NAME = "provider";

    public string Name
    {
      get { return GetProperty(ENTITY_NAME, ""); }
      set { SetProperty(ENTITY_NAME, value); }
    }

    public string Type
    {
      get { return GetProperty(ENTITY_TYPE, ""); }
      set { SetProperty(ENTITY_TYPE, value); }
    }

    public string Provider
    {
      get { return GetProperty(SECURITY_PROVIDER_NAME, ""); }
      set { SetProperty(SECURITY_PROVIDER_NAME, value); }
    }
  }
}
