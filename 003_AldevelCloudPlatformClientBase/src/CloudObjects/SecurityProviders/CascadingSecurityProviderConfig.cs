/*
 * Describes a security provider by name and type, stored as keyed entries of the base cloud
 * object, and compares configs by those two values. TypeName accepts either a "type" or a
 * "typeName" key and prefers "type" when it is present.
 */
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders
{
  public class CascadingSecurityProviderConfig : AbstractCloudObject
  {
    #region property names

    private const string NAME_PARAMETER_NAME = "name";

    private const string TYPE_PARAMETER_NAME = "type";
    /// <summary>
    /// Two possible keys for the same value; TypeName chooses between them.
    /// </summary>
    private const string TYPE_NAME_PARAMETER_NAME = "typeName";

    #endregion property names

    /// <summary>
    /// Name of the security Provider, used as unique id
    /// </summary>
    public string Name
    {
      get
      {
        return GetProperty(NAME_PARAMETER_NAME, "");
      }
      set
      {
        SetProperty(NAME_PARAMETER_NAME, value);
      }
    }

    /// <summary>
    /// Object kind of the security provider, example: AD
    /// </summary>
    public string TypeName
    {
      get
      {
        // Checks "type" first and uses "typeName" only when "type" is absent; for example, a
        // dictionary holding only typeName "AD" yields "AD".
        var key = PropertyExists(TYPE_PARAMETER_NAME) ? TYPE_PARAMETER_NAME : TYPE_NAME_PARAMETER_NAME;
        return GetProperty(key, "");
      }
      set
      {
        // The setter chooses its key the same way, so on an object without a "type" entry the
        // value is stored under "typeName".
        var key = PropertyExists(TYPE_PARAMETER_NAME) ? TYPE_PARAMETER_NAME : TYPE_NAME_PARAMETER_NAME;
        SetProperty(key, value);
      }
    }

    public CascadingSecurityProviderConfig()
    {
    }

    public CascadingSecurityProviderConfig(Dictionary<string, object> p_Dictionary)
      : base(p_Dictionary)
    {
    }

    /// <summary>
    /// With neither key present yet, the type given here is stored under "typeName".
    /// </summary>
    public CascadingSecurityProviderConfig(string p_Name, string p_TypeName)
    {
      Name = p_Name;
      TypeName = p_TypeName;
    }

    public override bool Equals(object p_Obj)
    {
      return Equals(p_Obj as CascadingSecurityProviderConfig);
    }

    public bool Equals(CascadingSecurityProviderConfig p_OtherConfig)
    {
      // Both values are compared with string Equals, which is ordinal and case-sensitive; a null
      // argument gives false.
      return p_OtherConfig != null
          && Name.Equals(p_OtherConfig.Name)
          && TypeName.Equals(p_OtherConfig.TypeName);
    }

    public override int GetHashCode()
    {
      // XOR of the two string hashes keeps configs that compare equal hashing alike.
      return Name.GetHashCode() ^ TypeName.GetHashCode();
    }
  }
}
