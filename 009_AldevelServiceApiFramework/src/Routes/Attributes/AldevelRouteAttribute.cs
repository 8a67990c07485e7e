using System;

namespace Aldevel.Service.Api.Framework.Routes.Attributes
{
  /// <summary>
  /// Route of an action, below its controller's prefix; empty serves the prefix itself.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public class AldevelRouteAttribute : Attribute
  {
    public string Route { get; private set; }

    public AldevelRouteAttribute(string p_Route)
    {
      Route = p_Route;
    }
  }
}
