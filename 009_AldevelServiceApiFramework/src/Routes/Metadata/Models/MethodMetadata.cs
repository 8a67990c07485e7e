/*
 * Holds one API method's name, HTTP verb, route and whether it is secured, fixed at construction.
 */
using Aldevel.Framework.CNL;
using System.Net.Http;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Models
{
  public class MethodMetadata
  {
    public string Name { get; private set; }

    public HttpMethod HttpVerb { get; private set; }

    public string AldevelRoute { get; private set; }

    public bool IsSecured { get; private set; }

    public MethodMetadata(string p_Name, HttpMethod p_HttpVerb, string p_AldevelRoute, bool p_IsSecured)
    {
      p_Name.NotEmpty(() => p_Name);
      // The route is only checked for null, so an empty route is accepted, unlike the name. The
      // HTTP verb is not checked at all.
      p_AldevelRoute.NotNull(() => p_AldevelRoute);

      Name = p_Name;
      HttpVerb = p_HttpVerb;
      AldevelRoute = p_AldevelRoute;
      IsSecured = p_IsSecured;
    }
  }
}
