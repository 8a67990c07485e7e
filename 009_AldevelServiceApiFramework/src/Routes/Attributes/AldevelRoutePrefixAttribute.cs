using System;

namespace Aldevel.Service.Api.Framework.Routes.Attributes
{
  /// <summary>
  /// Route segment of a controller, placed after the base path (and the version of a versioned controller).
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class AldevelRoutePrefixAttribute : Attribute
  {
    public string Prefix { get; private set; }

    public AldevelRoutePrefixAttribute(string p_Prefix)
    {
      Prefix = p_Prefix;
    }
  }
}
