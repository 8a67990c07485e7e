/*
 * Dictionary key for cached security providers, pairing a name with a type. Names compare ignoring
 * case and types compare exactly. GetHashCode lowercases the name so that "Source" and "source"
 * with the same type hash alike, as Equals requires.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.Cache
{
  public class SecurityProviderCacheKey
  {
    public string Name { get; set; }
    public Type Type { get; set; }

    public SecurityProviderCacheKey(string p_Name, Type p_Type)
    {
      Precondition.NotEmpty(p_Name, () => p_Name);
      Precondition.NotNull(p_Type, () => p_Type);

      Name = p_Name;
      Type = p_Type;
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as SecurityProviderCacheKey);
    }

    public bool Equals(SecurityProviderCacheKey p_Other)
    {
      return p_Other != null && (Name ?? string.Empty).Equals(p_Other.Name, StringComparison.OrdinalIgnoreCase) && Type == p_Other.Type;
    }

    public override int GetHashCode()
    {
      return (Name ?? string.Empty).ToLowerInvariant().GetHashCode() ^ Type.GetHashCode();
    }
  }
}
