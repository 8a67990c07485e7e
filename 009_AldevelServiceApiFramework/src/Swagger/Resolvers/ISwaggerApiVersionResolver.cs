/*
 * Contract for multi-version Swagger docs: it adds an assembly's versions to a Swashbuckle
 * VersionInfoBuilder and decides whether an API description belongs to a requested version,
 * matching the two callbacks ISwaggerDocsConfig.MultipleApiVersions takes.
 */
using System.Web.Http.Description;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Swagger.Models;
using Swashbuckle.Application;

namespace Aldevel.Service.Api.Framework.Swagger.Resolvers
{
  public interface ISwaggerApiVersionResolver
  {
    void ResolveMultipleVersions(SwaggerBaseInfo p_SwaggerBaseInfo, IAssembly p_Assembly, VersionInfoBuilder p_VersionInfoBuilder);

    bool IsApiDescriptionFromVersion(SwaggerBaseInfo p_SwaggerBaseInfo, ApiDescription p_ApiDescription, string p_DesiredVersion);
  }
}
