/*
 * Mirrors the parts of Swashbuckle's SwaggerDocsConfig that docs setup needs, so callers depend on
 * an interface instead of the concrete class. The version callback receives an API description and
 * a version name and answers whether they match; the CustomProvider delegate receives the default
 * provider and returns the one to use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web.Http.Description;
using Swashbuckle.Application;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.Wrappers
{
  public interface ISwaggerDocsConfig
  {
    void IncludeXmlComments(string p_Path);

    void Schemes(IEnumerable<string> p_Schemes);

    void MultipleApiVersions([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "The validation happens in the Swashbuckle's wrapper.")] Func<ApiDescription, string, bool> p_VersionSupportResolver, Action<VersionInfoBuilder> p_Configure);

    void ResolveConflictingActions(Func<IEnumerable<ApiDescription>, ApiDescription> p_ConflictingActionsResolver);

    void OperationFilter(Func<IOperationFilter> p_Factory);

    void CustomProvider(Func<ISwaggerProvider, ISwaggerProvider> p_CustomProviderFactory);

    void PrettyPrint();
  }
}
