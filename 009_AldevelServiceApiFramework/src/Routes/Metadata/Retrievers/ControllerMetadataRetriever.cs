/*
 * Builds ControllerMetadata for an unversioned controller type. Retrieve first takes the name
 * prefix from the type name, then uses it as the fallback route prefix when the type has no
 * AldevelRoutePrefix attribute. Because of this order, a name that cannot be parsed fails before
 * any attribute is read. The metadata is built through the constructor without a version, so
 * HasVersion returns false.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Helpers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;
using Aldevel.Service.Api.Framework.Routes.Validators;
using System.Web.Http;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public class ControllerMetadataRetriever : IControllerMetadataRetriever
  {
    /// <summary>
    /// The pattern is all lowercase, so matching typical names depends on the helper ignoring case.
    /// With case ignored, "OrdersController" yields "Orders". "OrdersV2Controller" does not match,
    /// because digits fall outside [a-z].
    /// </summary>
    internal const string CONTROLLER_PREFIX_EXTRACTOR_REGEX = @"^([a-z]+)controller$";

    private readonly IAttributeRetriever m_AttributeRetriever;
    private readonly IRegexHelper m_RegexHelper;
    private readonly IRouteSyntaxValidator m_RouteSyntaxValidator;

    public ControllerMetadataRetriever() : this(new AttributeRetriever(), new RegexIgnoreCaseHelper(), new RouteSyntaxValidator())
    {
    }

    /// <summary>
    /// Takes the collaborators directly, and each must be non-null.
    /// </summary>
    internal ControllerMetadataRetriever(IAttributeRetriever p_AttributeRetriever, IRegexHelper p_RegexHelper, IRouteSyntaxValidator p_RouteSyntaxValidator)
    {
      p_AttributeRetriever.NotNull(() => p_AttributeRetriever);
      p_RegexHelper.NotNull(() => p_RegexHelper);
      p_RouteSyntaxValidator.NotNull(() => p_RouteSyntaxValidator);

      m_AttributeRetriever = p_AttributeRetriever;
      m_RegexHelper = p_RegexHelper;
      m_RouteSyntaxValidator = p_RouteSyntaxValidator;
    }

    public ControllerMetadata Retrieve(IType p_Controller)
    {
      p_Controller.NotNull(() => p_Controller);

      var controllerPrefix = ExtractNamePrefix(p_Controller);
      var aldevelRoutePrefix = ExtractAldevelRoutePrefix(p_Controller, controllerPrefix);

      return new ControllerMetadata(controllerPrefix, aldevelRoutePrefix);
    }

    private string ExtractNamePrefix(IType p_Controller)
    {
      var prefix = m_RegexHelper.ExtractSingleGroup(p_Controller.Name, CONTROLLER_PREFIX_EXTRACTOR_REGEX);
      // An empty group counts as failure too, so an empty string never reaches the fallback route
      // prefix.
      if (string.IsNullOrEmpty(prefix))
      {
        throw new ControllerNameException(string.Format("Unable to extract controller prefix from '{0}'.", p_Controller.Name));
      }

      return prefix;
    }

    private string ExtractAldevelRoutePrefix(IType p_Controller, string p_DefaultValue)
    {
      // Without a AldevelRoutePrefix attribute the name prefix becomes the route prefix; either
      // way it must pass the syntax check.
      var prefix = m_AttributeRetriever.RetrieveAldevelRoutePrefix(p_Controller) ?? p_DefaultValue;
      if (!m_RouteSyntaxValidator.IsRouteAttributeValid(prefix))
      {
        throw new InvalidAldevelRouteAttributeException(prefix, p_Controller);
      }

      return prefix;
    }
  }
}
