/*
 * Contract for reading a controller's route prefix, and a method's route and HTTP verb, from
 * reflected metadata.
 */
using System.Net.Http;
using Aldevel.Framework.Reflection;

namespace Aldevel.Service.Api.Framework.Routes.Attributes
{
  public interface IAttributeRetriever
  {
    string RetrieveAldevelRoutePrefix(IType p_Controller);

    string RetrieveAldevelRoute(IMethodInfo p_Method);

    HttpMethod RetrieveHttpVerb(IMethodInfo p_Method);
  }
}
