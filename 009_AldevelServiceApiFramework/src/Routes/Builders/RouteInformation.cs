/*
 * Holds one route's name, HTTP verb, path, target controller and action, and whether it is
 * secured. The values are set once in the constructor and never change afterwards. IsEquivalentTo
 * compares two routes on every field except Name.
 */
using System.Net.Http;
using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Routes.Builders
{
  public class RouteInformation
  {
    public string Name { get; private set; }
    public HttpMethod HttpVerb { get; private set; }
    public string Path { get; private set; }
    public string Controller { get; private set; }
    public string Action { get; private set; }
    public bool IsSecured { get; private set; }

    /// <summary>
    /// The four strings are checked with Precondition.NotEmpty, but the verb and the secured flag
    /// are stored without any check.
    /// </summary>
    public RouteInformation(string p_Name, HttpMethod p_HttpVerb, string p_Path, string p_Controller, string p_Action, bool p_IsSecured)
    {
      Precondition.NotEmpty(p_Name, () => () => p_Name);
      Precondition.NotEmpty(p_Path, () => () => p_Path);
      Precondition.NotEmpty(p_Controller, () => () => p_Controller);
      Precondition.NotEmpty(p_Action, () => () => p_Action);

      Name = p_Name;
      HttpVerb = p_HttpVerb;
      Path = p_Path;
      Controller = p_Controller;
      Action = p_Action;
      IsSecured = p_IsSecured;
    }

    /// <summary>
    /// Two routes with different names still count as equivalent when controller, path, verb,
    /// action and the secured flag all match.
    /// </summary>
    public bool IsEquivalentTo(RouteInformation p_OtherRouteInformation)
    {
      Precondition.NotNull(p_OtherRouteInformation, () => () => p_OtherRouteInformation);

      return IsSamePath(p_OtherRouteInformation) && IsSameAction(p_OtherRouteInformation) && IsSecured.Equals(p_OtherRouteInformation.IsSecured);
    }

    /// <summary>
    /// Uses string.Equals, so the comparison is ordinal and case-sensitive: "Orders" and "orders"
    /// are different controllers.
    /// </summary>
    private bool IsSamePath(RouteInformation p_OtherRouteInformation)
    {
      return Controller.Equals(p_OtherRouteInformation.Controller) && Path.Equals(p_OtherRouteInformation.Path);
    }

    private bool IsSameAction(RouteInformation p_OtherRouteInformation)
    {
      return HttpVerb.Equals(p_OtherRouteInformation.HttpVerb) && Action.Equals(p_OtherRouteInformation.Action);
    }
  }
}
