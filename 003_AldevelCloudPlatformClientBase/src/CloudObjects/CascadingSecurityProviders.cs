using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  /// <summary>
  /// Class that contains all the security provider used.
  /// </summary>
  public class CascadingSecurityProviders : AbstractCloudObject
  {
    /// <summary>
    /// The field name used in the old active directory feature
    /// </summary>
    public const string FIELD_ACTIVE_DIRECTORY_SECURITY_PROVIDER_PROPERTY_NAME = "ActiveDirectorySecurityProvider";

    /// <summary>
    /// The property's name of the cascading security provider.
    /// </summary>
    public const string CASCADING_SECURITY_PROVIDER_PROPERTY_NAME = "CascadingSecurityProvider";

    /// <summary>
    /// Gets or sets the configuration of the Cascading security provider.
    /// Using a custom getter to account for the active directory field.
    /// </summary>
    public CascadingSecurityProviderConfig CascadingSecurityProvider
    {
      get
      {
        // The Active Directory property takes precedence whenever it is present, even though the
        // setter only writes the cascading property.
        return PropertyExists(FIELD_ACTIVE_DIRECTORY_SECURITY_PROVIDER_PROPERTY_NAME)
                 ? GetProperty(FIELD_ACTIVE_DIRECTORY_SECURITY_PROVIDER_PROPERTY_NAME, new CascadingSecurityProviderConfig())
                 : GetProperty(CASCADING_SECURITY_PROVIDER_PROPERTY_NAME, new CascadingSecurityProviderConfig());
      }
      // When both properties exist, a value written here can be hidden on read by the Active
      // Directory one.
      set { SetProperty(CASCADING_SECURITY_PROVIDER_PROPERTY_NAME, value); }
    }

    /// <summary>
    /// Initialize a new instance of the <see cref="CascadingSecurityProviders"/> class.
    /// </summary>
    public CascadingSecurityProviders() : base()
    {
    }

    /// <summary>
    /// Initialize a new instance of the <see cref="CascadingSecurityProviders"/> class.
    /// </summary>
    /// <param name="p_Dictionary">The dictionnary to use to populate the object.</param>
    public CascadingSecurityProviders(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    {
    }

    /// <summary>
    /// Initialize a new instance of the <see cref="CascadingSecurityProviders"/> class.
    /// </summary>
    /// <param name="p_CascadingSecurityProvider">The configuration of the Cascading security provider.</param>
    public CascadingSecurityProviders(CascadingSecurityProviderConfig p_CascadingSecurityProvider)
    {
      // Writes only the cascading property, so the Active Directory property is never set by this
      // class.
      CascadingSecurityProvider = p_CascadingSecurityProvider;
    }

    /// <summary>
    /// Compare if two objects are equals.
    /// </summary>
    /// <param name="p_Obj">The other object to compare.</param>
    /// <returns>Returns true if the objects are equals, otherwise false.</returns>
    public override bool Equals(object p_Obj)
    {
      var other = p_Obj as CascadingSecurityProviders;
      // A non-matching type becomes null, which the typed overload treats as unequal.
      return Equals(other);
    }

    /// <summary>
    /// Compare the current property to another property.
    /// </summary>
    /// <param name="p_OtherParameter">The other property to compare.</param>
    /// <returns>Returns true if the two properties are equals, otherwise false.</returns>
    public bool Equals(CascadingSecurityProviders p_OtherParameter)
    {
      // Equality depends only on the effective provider returned by the getter, so objects built
      // from different property names can compare equal.
      return p_OtherParameter != null && CascadingSecurityProvider.Equals(p_OtherParameter.CascadingSecurityProvider);
    }

    /// <summary>
    /// Gets the object's hashcode.
    /// </summary>
    /// <returns>Returns the property's hashcode.</returns>
    public override int GetHashCode()
    {
      // Kept in step with Equals by hashing the same effective provider.
      return CascadingSecurityProvider.GetHashCode();
    }
  }
}
