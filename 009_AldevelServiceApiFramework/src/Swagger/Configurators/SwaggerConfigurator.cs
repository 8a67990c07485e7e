/*
 * Fills in Swashbuckle's two configuration objects, with ConfigureDocs shaping document generation
 * and ConfigureUi shaping the browsing page. On the docs side, version matching and the version
 * list are delegated to the API version resolver, the XML comments path to the documentation path
 * retriever, and the wrapping of the default provider to the provider factory. These three are
 * injected through the internal constructor so they can be replaced, and the public constructor
 * chooses the caching provider factory.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Aldevel.Service.Api.Framework.Swagger.OperationFilters;
using Aldevel.Service.Api.Framework.Swagger.Providers;
using Aldevel.Service.Api.Framework.Swagger.Resolvers;
using Aldevel.Service.Api.Framework.Swagger.Retrievers;
using Aldevel.Service.Api.Framework.Swagger.Wrappers;
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Configurators
{
  /// <summary>
  /// One document per API version of the assembly, with the assembly's XML comments, the credential
  /// headers and the operation filters of this framework, cached per API; a UI that lets the reader
  /// choose the version and hides the passwords typed in.
  /// </summary>
  public class SwaggerConfigurator : ISwaggerConfigurator
  {
    private readonly ISwaggerApiVersionResolver m_SwaggerApiVersionResolver;
    private readonly IDocumentationPathRetriever m_DocumentationPathRetriever;
    private readonly ISwaggerProviderFactory m_SwaggerProviderFactory;

    public SwaggerConfigurator() : this(new SwaggerApiVersionResolver(), new DocumentationPathRetriever(), new CachedSwaggerProviderFactory())
    {
    }

    internal SwaggerConfigurator(ISwaggerApiVersionResolver p_SwaggerApiVersionResolver, IDocumentationPathRetriever p_DocumentationPathRetriever,
      ISwaggerProviderFactory p_SwaggerProviderFactory)
    {
      Precondition.NotNull(p_SwaggerApiVersionResolver, () => p_SwaggerApiVersionResolver);
      Precondition.NotNull(p_DocumentationPathRetriever, () => p_DocumentationPathRetriever);
      Precondition.NotNull(p_SwaggerProviderFactory, () => p_SwaggerProviderFactory);

      m_SwaggerApiVersionResolver = p_SwaggerApiVersionResolver;
      m_DocumentationPathRetriever = p_DocumentationPathRetriever;
      m_SwaggerProviderFactory = p_SwaggerProviderFactory;
    }

    public void ConfigureDocs(SwaggerBaseInfo p_SwaggerBaseInfo, IAssembly p_Assembly, ISwaggerDocsConfig p_SwaggerConfig)
    {
      Precondition.NotNull(p_SwaggerBaseInfo, () => p_SwaggerBaseInfo);
      Precondition.NotNull(p_Assembly, () => p_Assembly);
      Precondition.NotNull(p_SwaggerConfig, () => p_SwaggerConfig);

      // The first lambda decides for each action whether it belongs to a given version, and the
      // second registers the version list. Both close over the base info and the assembly, so they
      // read them whenever Swashbuckle calls back.
      p_SwaggerConfig.MultipleApiVersions((p_ApiDescription, p_Version) => m_SwaggerApiVersionResolver.IsApiDescriptionFromVersion(p_SwaggerBaseInfo, p_ApiDescription, p_Version),
        p_Builder => m_SwaggerApiVersionResolver.ResolveMultipleVersions(p_SwaggerBaseInfo, p_Assembly, p_Builder));
      p_SwaggerConfig.IncludeXmlComments(m_DocumentationPathRetriever.Retrieve(p_Assembly));
      // When two actions share the same path and method, the first description is kept instead of
      // document generation failing.
      p_SwaggerConfig.ResolveConflictingActions(p_ApiDescriptions => p_ApiDescriptions.First());
      // Each filter is registered as a factory lambda, so Swashbuckle creates the instances rather
      // than this class.
      p_SwaggerConfig.OperationFilter(() => new AddCredentialsHeadersParameters());
      p_SwaggerConfig.OperationFilter(() => new FromHeaderAttributeOperationFilter());
      p_SwaggerConfig.OperationFilter(() => new ExcludePropertiesOperationFilter());
      p_SwaggerConfig.OperationFilter(() => new VersionRemoverFilter());
      // Swashbuckle's default provider is handed to the factory together with the API base path,
      // so the returned provider can wrap it.
      p_SwaggerConfig.CustomProvider(p_DefaultProvider => m_SwaggerProviderFactory.CreateSwaggerProvider(p_SwaggerBaseInfo.ApiBasePath, p_DefaultProvider));
      p_SwaggerConfig.PrettyPrint();
    }

    public void ConfigureUi(ISwaggerUiConfig p_SwaggerUiConfig)
    {
      Precondition.NotNull(p_SwaggerUiConfig, () => p_SwaggerUiConfig);

      p_SwaggerUiConfig.DocExpansion(DocExpansion.List);
      p_SwaggerUiConfig.EnableDiscoveryUrlSelector();
      // Turning the validator off keeps the UI from sending the document to the external Swagger
      // validation service.
      p_SwaggerUiConfig.DisableValidator();
      // The script is read from this assembly's embedded resources at the given path, not from the
      // host application's files.
      p_SwaggerUiConfig.InjectJavaScript(typeof(SwaggerConfigurator).Assembly, SwaggerConstants.ALDEVEL_SWAGGER_HIDE_PASSWORD_JS_FULL_PATH);
    }
  }
}
