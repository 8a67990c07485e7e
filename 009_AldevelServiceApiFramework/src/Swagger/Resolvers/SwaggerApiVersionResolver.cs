/*
 * Connects the API versions found in an assembly to Swashbuckle's multi-version setup, and decides
 * which API descriptions belong to a given version. ResolveMultipleVersions gets the versions from
 * IVersionRetriever, newest first. It maps each one with ISwaggerVersionMapper against the shared
 * SwaggerBaseInfo, then registers its name and title on the VersionInfoBuilder in that order.
 * IsApiDescriptionFromVersion is a separate check on the path text and needs no earlier call.
 */
using System.Linq;
using System.Web.Http.Description;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Swagger.Mappers;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Version.Retrievers;
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Resolvers
{
  public class SwaggerApiVersionResolver : ISwaggerApiVersionResolver
  {
    internal const char API_NAME_DELIMITER = '_';
    private readonly IVersionRetriever m_VersionRetriever;
    private readonly ISwaggerVersionMapper m_SwaggerVersionMapper;

    /// <summary>
    /// The public constructor wires in the default collaborators, while the internal one lets other
    /// implementations be injected.
    /// </summary>
    public SwaggerApiVersionResolver()
      : this(new VersionRetriever(), new SwaggerVersionMapper())
    {}

    internal SwaggerApiVersionResolver(IVersionRetriever p_VersionRetriever, ISwaggerVersionMapper p_SwaggerVersionMapper)
    {
      Precondition.NotNull(p_VersionRetriever, () => () => p_VersionRetriever);
      Precondition.NotNull(p_SwaggerVersionMapper, () => () => p_SwaggerVersionMapper);
      
      m_VersionRetriever = p_VersionRetriever;
      m_SwaggerVersionMapper = p_SwaggerVersionMapper;
    }

    public void ResolveMultipleVersions(SwaggerBaseInfo p_SwaggerBaseInfo, IAssembly p_Assembly, VersionInfoBuilder p_VersionInfoBuilder)
    {
      Precondition.NotNull(p_SwaggerBaseInfo, () => () => p_SwaggerBaseInfo);
      Precondition.NotNull(p_Assembly, () => () => p_Assembly);
      Precondition.NotNull(p_VersionInfoBuilder, () => () => p_VersionInfoBuilder);

      // The builder receives versions newest first. An assembly with no versioned namespaces
      // registers nothing and does not throw here.
      m_VersionRetriever
        .RetrieveAllVersionsInDescendingOrder(p_Assembly)
        .Select(p_Version => m_SwaggerVersionMapper.Map(p_Version, p_SwaggerBaseInfo))
        .ForEach(p_Version => p_VersionInfoBuilder.Version(p_Version.Name, p_Version.Title));
    }

    public bool IsApiDescriptionFromVersion(SwaggerBaseInfo p_SwaggerBaseInfo, ApiDescription p_ApiDescription, string p_DesiredVersion)
    {
      Precondition.NotNull(p_SwaggerBaseInfo, () => () => p_SwaggerBaseInfo);
      Precondition.NotNull(p_ApiDescription, () => () => p_ApiDescription);
      Precondition.NotEmpty(p_DesiredVersion, () => () => p_DesiredVersion);

      var relativePath = p_ApiDescription.RelativePath;

      // Both tests look for the text anywhere in the relative path, not as whole segments. With
      // ApiBasePath "orders" and desired version "v2", the path "api/orders/v2/items" passes both
      // tests, while "api/orders/v1/items" fails the version test.
      var doesUrlContainsCorrectApiName = relativePath.ContainsIgnoreCase(p_SwaggerBaseInfo.ApiBasePath);
      var doesUrlContainsCorrectVersion = relativePath.ContainsIgnoreCase(p_DesiredVersion);

      return doesUrlContainsCorrectApiName && doesUrlContainsCorrectVersion;
    }
  }
}
