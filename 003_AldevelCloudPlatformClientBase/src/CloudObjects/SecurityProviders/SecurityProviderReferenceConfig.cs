using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// A pointer to another security provider, given by id and type.
  /// </summary>
  public class SecurityProviderReferenceConfig : AbstractCloudObject
  {
    #region Constants

    private const string ID_PARAMETER_NAME = "id";
    private const string TYPE_PARAMETER_NAME = "type";

    #endregion

    #region Attributes       

    /// <summary>
    /// Unique id of the security provider.
    /// </summary>
    public string Id
    {
      // Both id and type default to an empty string when absent.
      get { return GetProperty(ID_PARAMETER_NAME , ""); }
      set { SetProperty(ID_PARAMETER_NAME, value); }
    }

    /// <summary>
    /// The type of the security provider.
    /// </summary>
    public string Type
    {
      get { return GetProperty(TYPE_PARAMETER_NAME, ""); }
      set { SetProperty(TYPE_PARAMETER_NAME, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a SecurityProviderReferenceConfig.
    /// </summary>
    public SecurityProviderReferenceConfig()
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderReferenceConfig"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="SecurityProviderReferenceConfig"/>.</param>
    public SecurityProviderReferenceConfig(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }

    #endregion
  }
}
