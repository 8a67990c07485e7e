using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  /// <summary>
  /// A single security provider setting, wrapped as an object with a value key.
  /// </summary>
  public class SecurityProviderParameter : AbstractCloudObject
  {
    #region Constants

    private const string VALUE_PARAMETER_NAME = "value";

    #endregion

    #region Attributes

    /// <summary>
    /// The value of a security provider parameter.
    /// </summary>
    public string Value
    {
      // Defaults to an empty string, so Equals and GetHashCode do not see null for a missing key.
      get { return GetProperty(VALUE_PARAMETER_NAME, ""); }
      set { SetProperty(VALUE_PARAMETER_NAME, value); }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The default constructor for a SecurityProviderParameter.
    /// </summary>
    public SecurityProviderParameter()
    {}

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderParameter"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionary to copy inside this <see cref="SecurityProviderParameter"/>.</param>
    public SecurityProviderParameter(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="SecurityProviderParameter"/> class.
    /// </summary>
    /// <param name="p_Value">The value of the <see cref="SecurityProviderParameter"/>.</param>
    public SecurityProviderParameter(string p_Value)
    {
      Value = p_Value;
    }

    #endregion

    #region Equality

    public override bool Equals(object p_Obj)
    {
      return Equals(p_Obj as SecurityProviderParameter);
    }

    public bool Equals(SecurityProviderParameter p_OtherParameter)
    {
      // Compares ordinal and case-sensitive. An absent value and an explicit "" compare equal.
      return p_OtherParameter != null && Value.Equals(p_OtherParameter.Value);
    }

    public override int GetHashCode()
    {
      // Hashes the same field that Equals compares.
      return Value.GetHashCode();
    }

    #endregion

  }
}
