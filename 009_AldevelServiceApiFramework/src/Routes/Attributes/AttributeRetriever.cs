/*
 * Reads the routing attributes of controllers and actions through the reflection wrappers. A
 * controller's route prefix is optional, while an action's route and its single HTTP verb are
 * required, and a missing one throws.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Routes.Exceptions;

namespace Aldevel.Service.Api.Framework.Routes.Attributes
{
  public class AttributeRetriever : IAttributeRetriever
  {
    /// <summary>
    /// Null when the controller has no AldevelRoutePrefix attribute.
    /// </summary>
    public string RetrieveAldevelRoutePrefix(IType p_Controller)
    {
      Precondition.NotNull(p_Controller, () => p_Controller);

      return p_Controller.GetCustomAttribute<AldevelRoutePrefixAttribute>()?.Prefix;
    }

    public string RetrieveAldevelRoute(IMethodInfo p_Method)
    {
      Precondition.NotNull(p_Method, () => p_Method);

      AldevelRouteAttribute attribute = p_Method.GetCustomAttribute<AldevelRouteAttribute>();
      if (attribute == null)
      {
        // Unlike a missing prefix, a missing route is an error.
        throw new MissingAldevelRouteAttributeException(p_Method);
      }
      return attribute.Route;
    }

    /// <summary>
    /// Exactly one verb attribute is required.
    /// </summary>
    public HttpMethod RetrieveHttpVerb(IMethodInfo p_Method)
    {
      Precondition.NotNull(p_Method, () => p_Method);

      // Each verb attribute found adds its method; GET, POST, PUT, DELETE and PATCH are
      // recognized. An action marked with both [HttpGet] and [HttpPost] collects two verbs and
      // throws, as does an action with none.
      var verbs = new List<HttpMethod>();
      AddIfPresent<HttpGetAttribute>(p_Method, HttpMethod.Get, verbs);
      AddIfPresent<HttpPostAttribute>(p_Method, HttpMethod.Post, verbs);
      AddIfPresent<HttpPutAttribute>(p_Method, HttpMethod.Put, verbs);
      AddIfPresent<HttpDeleteAttribute>(p_Method, HttpMethod.Delete, verbs);
      // PATCH is built from its name, unlike the other verbs.
      AddIfPresent<HttpPatchAttribute>(p_Method, new HttpMethod("PATCH"), verbs);
      if (verbs.Count != 1)
      {
        throw new HttpVerbAttributeException(string.Format("The method '{0}' from '{1}' must have exactly one HTTP verb attribute.", p_Method.Name, p_Method.DeclaringType.Name));
      }
      return verbs[0];
    }

    private static void AddIfPresent<T>(IMethodInfo p_Method, HttpMethod p_Verb, ICollection<HttpMethod> p_Verbs) where T : System.Attribute
    {
      // Only the attribute's presence counts; its contents are ignored.
      if (p_Method.GetCustomAttribute<T>() != null)
      {
        p_Verbs.Add(p_Verb);
      }
    }
  }
}
