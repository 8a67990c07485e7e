/*
 * Builds ControllerMetadata for a versioned controller type. Retrieve checks the version first:
 * the version token in the type name must match the one in its namespace, ignoring case. Only
 * after that is the name prefix extracted and the route prefix resolved. The route prefix comes
 * from the AldevelRoutePrefix attribute, or falls back to the name prefix, and must pass the
 * syntax check either way. The version stored in the result is the one taken from the type name.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Helpers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;
using Aldevel.Service.Api.Framework.Routes.Validators;
using System.Web.Http;

#pragma warning disable 1591

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  public class VersionedControllerMetadataRetriever : IControllerMetadataRetriever
  {
    /// <summary>
    /// Matches a dotted namespace segment such as ".v2." or ".beta." and captures it without the
    /// dots, so with case ignored "Api.V2.Controllers" gives "V2". A version in the last namespace
    /// segment has no trailing dot and is not found.
    /// </summary>
    internal const string NAMESPACE_VERSION_EXTRACTOR_REGEX = @"\.(v\d+|beta)\.";
    /// <summary>
    /// Both name patterns allow only letters before the version, so "OrdersV2Controller" gives
    /// version "V2" and prefix "Orders". A name without a version token matches neither pattern.
    /// </summary>
    internal const string CONTROLLER_VERSION_EXTRACTOR_REGEX = @"^[a-z]+(v\d+|beta)controller$";
    internal const string CONTROLLER_PREFIX_EXTRACTOR_REGEX = @"^([a-z]+)(?:v\d+|beta)controller$";
    private readonly IAttributeRetriever m_AttributeRetriever;
    private readonly IRegexHelper m_RegexHelper;
    private readonly IRouteSyntaxValidator m_RouteSyntaxValidator;

    public VersionedControllerMetadataRetriever() : this(new AttributeRetriever(), new RegexIgnoreCaseHelper(), new RouteSyntaxValidator())
    {
    }

    internal VersionedControllerMetadataRetriever(IAttributeRetriever p_AttributeRetriever, IRegexHelper p_RegexHelper, IRouteSyntaxValidator p_RouteSyntaxValidator)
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
      var version = ExtractVersion(p_Controller);
      var controllerPrefix = ExtractNamePrefix(p_Controller);
      var aldevelRoutePrefix = ExtractAldevelRoutePrefix(p_Controller, controllerPrefix);

      return new ControllerMetadata(controllerPrefix, version, aldevelRoutePrefix);
    }

    private string ExtractVersion(IType p_Controller)
    {
      var controllerVersion = m_RegexHelper.ExtractSingleGroup(p_Controller.Name, CONTROLLER_VERSION_EXTRACTOR_REGEX);
      var namespaceVersion = m_RegexHelper.ExtractSingleGroup(p_Controller.Namespace, NAMESPACE_VERSION_EXTRACTOR_REGEX);

      // Validation runs after both extractions and checks the name first, so when both are missing
      // the controller-name error is the one reported.
      ValidateVersion(p_Controller, controllerVersion, namespaceVersion);

      return controllerVersion;
    }

    private void ValidateVersion(IType p_Controller, string p_ControllerVersion, string p_NamespaceVersion)
    {
      if (string.IsNullOrEmpty(p_ControllerVersion))
      {
        throw new ControllerNameException(string.Format("Unable to extract controller version from '{0}'.", p_Controller.Name));
      }

      if (string.IsNullOrEmpty(p_NamespaceVersion))
      {
        throw new NamespaceNameException(string.Format("Unable to extract namespace version from '{0}'.", p_Controller.Namespace));
      }

      // Example: "OrdersV2Controller" in "Api.v2.Controllers" passes, because "V2" and "v2" are
      // equal ignoring case. The same controller in "Api.v3.Controllers" throws.
      if (!p_ControllerVersion.EqualsIgnoreCase(p_NamespaceVersion))
      {
        throw new ControllerNameException(string.Format("Controller, '{0}', version does not match namespace, '{1}', version.", p_Controller.Name, p_Controller.Namespace));
      }
    }

    private string ExtractNamePrefix(IType p_Controller)
    {
      var prefix = m_RegexHelper.ExtractSingleGroup(p_Controller.Name, CONTROLLER_PREFIX_EXTRACTOR_REGEX);
      if (string.IsNullOrEmpty(prefix))
      {
        throw new ControllerNameException(string.Format("Unable to extract controller prefix from '{0}'.", p_Controller.Name));
      }

      return prefix;
    }

    private string ExtractAldevelRoutePrefix(IType p_Controller, string p_DefaultValue)
    {
      var prefix = m_AttributeRetriever.RetrieveAldevelRoutePrefix(p_Controller) ?? p_DefaultValue;
      if (!m_RouteSyntaxValidator.IsRouteAttributeValid(prefix))
      {
        throw new InvalidAldevelRouteAttributeException(prefix, p_Controller);
      }

      return prefix;
    }
  }
}
