/*
 * Contract for checking the syntax of a route and of a route attribute value.
 */
namespace Aldevel.Service.Api.Framework.Routes.Validators
{
  public interface IRouteSyntaxValidator
  {
    bool IsRouteValid(string p_Route);

    bool IsRouteAttributeValid(string p_Route);
  }
}
