using Aldevel.Service.Api.Framework.Helpers;

namespace Aldevel.Service.Api.Framework.Routes.Validators
{
  /// <summary>
  /// A route is one or more segments of letters, digits, '-' or '_' joined by single slashes, with no
  /// slash at either end; a route attribute may also be empty.
  /// </summary>
  public class RouteSyntaxValidator : IRouteSyntaxValidator
  {
    internal const string ROUTE_REGEX = @"^[a-z0-9_-]+(/[a-z0-9_-]+)*$";
    internal const string ROUTE_ATTRIBUTE_REGEX = @"^([a-z0-9_-]+(/[a-z0-9_-]+)*)?$";

    private readonly IRegexHelper m_RegexHelper = new RegexIgnoreCaseHelper();

    public bool IsRouteValid(string p_Route)
    {
      return p_Route != null && m_RegexHelper.IsMatch(p_Route, ROUTE_REGEX);
    }

    public bool IsRouteAttributeValid(string p_Route)
    {
      return p_Route != null && m_RegexHelper.IsMatch(p_Route, ROUTE_ATTRIBUTE_REGEX);
    }
  }
}
