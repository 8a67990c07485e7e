/*
 * Builds a MethodMetadata record for one method from its HTTP verb, its route attribute and
 * whether it is secured. The verb and the route come from the attribute retriever. The route must
 * pass the syntax validator before the record is built. The secured flag comes from reading the
 * method's own attributes. The public constructor wires default collaborators, and the internal
 * one lets them be replaced.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;
using Aldevel.Service.Api.Framework.Routes.Validators;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public class MethodMetadataRetriever : IMethodMetadataRetriever
  {
    private readonly IAttributeRetriever m_AttributeRetriever;
    private readonly IRouteSyntaxValidator m_RouteSyntaxValidator;

    public MethodMetadataRetriever()
      : this(new AttributeRetriever(), new RouteSyntaxValidator())
    {
    }

    internal MethodMetadataRetriever(IAttributeRetriever p_AttributeRetriever, IRouteSyntaxValidator p_RouteSyntaxValidator)
    {
      Precondition.NotNull(p_AttributeRetriever, () => p_AttributeRetriever);
      Precondition.NotNull(p_RouteSyntaxValidator, () => p_RouteSyntaxValidator);

      m_AttributeRetriever = p_AttributeRetriever;
      m_RouteSyntaxValidator = p_RouteSyntaxValidator;
    }

    public MethodMetadata Retrieve(IMethodInfo p_Method)
    {
      Precondition.NotNull(p_Method, () => p_Method);

      // The verb is used exactly as the attribute retriever returns it; only the route goes
      // through the syntax validator.
      var httpVerb = m_AttributeRetriever.RetrieveHttpVerb(p_Method);
      // The route is extracted before the secured check, so an invalid route throws and IsSecured
      // is never reached for that method.
      string route = ExtractAldevelRoute(p_Method);
      bool isSecured = IsSecured(p_Method);

      return new MethodMetadata(p_Method.Name, httpVerb, route, isSecured);
    }

    /// <summary>
    /// A route attribute the syntax validator rejects throws InvalidAldevelRouteAttributeException
    /// instead of being returned, so no metadata is built for that method.
    /// </summary>
    private string ExtractAldevelRoute(IMethodInfo p_Method)
    {
      string aldevelRouteAttribute = m_AttributeRetriever.RetrieveAldevelRoute(p_Method);
      bool isRouteValid = m_RouteSyntaxValidator.IsRouteAttributeValid(aldevelRouteAttribute);

      if (!isRouteValid)
      {
        throw new InvalidAldevelRouteAttributeException(aldevelRouteAttribute, p_Method);
      }

      return aldevelRouteAttribute;
    }

    private bool IsSecured(IMethodInfo p_Method)
    {
      // Secured is the default: a method counts as unsecured only when it carries NotSecured, so a
      // method with no attributes at all yields true.
      return p_Method.GetCustomAttribute<NotSecured>() == null;
    }
  }
}
