// Stand-in for Swashbuckle's Swashbuckle.Swagger.SwaggerGenerator: the default provider, building the document of a version from Web API's IApiExplorer and the configured filters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Controllers;
using System.Web.Http.Description;

namespace Swashbuckle.Swagger
{
    public class SwaggerGenerator : ISwaggerProvider
    {
        private readonly IApiExplorer m_ApiExplorer;
        private readonly IDictionary<string, Info> m_ApiVersions;
        private readonly Func<ApiDescription, string, bool> m_VersionSupportResolver;
        private readonly Func<IEnumerable<ApiDescription>, ApiDescription> m_ConflictingActionsResolver;
        private readonly IEnumerable<string> m_Schemes;
        private readonly IDictionary<string, string> m_Summaries;
        private readonly IEnumerable<ISchemaFilter> m_SchemaFilters;
        private readonly IEnumerable<IOperationFilter> m_OperationFilters;
        private readonly IEnumerable<IDocumentFilter> m_DocumentFilters;

        public SwaggerGenerator(IApiExplorer apiExplorer, IDictionary<string, Info> apiVersions, Func<ApiDescription, string, bool> versionSupportResolver,
            Func<IEnumerable<ApiDescription>, ApiDescription> conflictingActionsResolver, IEnumerable<string> schemes, IDictionary<string, string> summaries,
            IEnumerable<ISchemaFilter> schemaFilters, IEnumerable<IOperationFilter> operationFilters, IEnumerable<IDocumentFilter> documentFilters)
        {
            m_ApiExplorer = apiExplorer;
            m_ApiVersions = apiVersions;
            m_VersionSupportResolver = versionSupportResolver;
            // Without a resolver the first conflicting action silently wins here; Swashbuckle
            // throws when it finds actions that share a path and verb and no resolver is set.
            m_ConflictingActionsResolver = conflictingActionsResolver ?? (actions => actions.First());
            m_Schemes = schemes;
            m_Summaries = summaries;
            m_SchemaFilters = schemaFilters;
            m_OperationFilters = operationFilters;
            m_DocumentFilters = documentFilters;
        }

        public SwaggerDocument GetSwagger(string rootUrl, string apiVersion)
        {
            Info info;
            if (!m_ApiVersions.TryGetValue(apiVersion, out info)) {
                // Swashbuckle throws its own unknown-version exception; here it is a
                // KeyNotFoundException, which the handler turns into 404.
                throw new KeyNotFoundException("Unknown API version: " + apiVersion);
            }
            var registry = new SchemaRegistry(m_SchemaFilters);
            var paths = new SortedDictionary<string, PathItem>();
            var descriptions = m_ApiExplorer.ApiDescriptions.Where(d => m_VersionSupportResolver == null || m_VersionSupportResolver(d, apiVersion));
            foreach (var byPath in descriptions.GroupBy(d => "/" + d.RelativePath.Split('?')[0].TrimEnd('/'))) {
                var pathItem = new PathItem();
                foreach (var byVerb in byPath.GroupBy(d => d.HttpMethod.Method.ToLowerInvariant())) {
                    ApiDescription description = byVerb.Count() > 1 ? m_ConflictingActionsResolver(byVerb) : byVerb.First();
                    Operation operation = CreateOperation(description, registry);
                    // Head and options actions are dropped here, since this PathItem has no slot
                    // for them; Swashbuckle's PathItem also carries head and options.
                    switch (byVerb.Key) {
                        case "get": pathItem.get = operation; break;
                        case "put": pathItem.put = operation; break;
                        case "post": pathItem.post = operation; break;
                        case "delete": pathItem.delete = operation; break;
                        case "patch": pathItem.patch = operation; break;
                    }
                }
                paths[byPath.Key] = pathItem;
            }
            var root = new Uri(rootUrl);
            var document = new SwaggerDocument {
                info = info,
                host = root.Authority,
                basePath = root.AbsolutePath == "/" ? null : root.AbsolutePath,
                schemes = (m_Schemes ?? new[] { root.Scheme }).ToList(),
                paths = paths,
                definitions = registry.Definitions
            };
            foreach (IDocumentFilter filter in m_DocumentFilters) {
                filter.Apply(document, registry, m_ApiExplorer);
            }
            return document;
        }

        private Operation CreateOperation(ApiDescription description, SchemaRegistry registry)
        {
            string template = description.Route.RouteTemplate;
            // Every operation gets a single "200" OK response here, even for void actions, which
            // Swashbuckle documents as "204 No Content".
            var operation = new Operation {
                tags = new List<string> { description.ActionDescriptor.ControllerDescriptor.ControllerName },
                operationId = description.ActionDescriptor.ControllerDescriptor.ControllerName + "_" + description.ActionDescriptor.ActionName,
                summary = Summary(description.ActionDescriptor as ReflectedHttpActionDescriptor),
                parameters = description.ParameterDescriptions.Where(p => p.Source != ApiParameterSource.Unknown || p.ParameterDescriptor.ParameterBinderAttribute != null).Select(p => {
                    bool isBody = p.Source == ApiParameterSource.FromBody;
                    Schema schema = registry.GetOrRegister(p.ParameterDescriptor.ParameterType) ?? new Schema { type = "object" };
                    return new Parameter {
                        name = p.Name,
                        @in = isBody ? "body" : template.Contains("{" + p.Name + "}") ? "path" : "query",
                        required = !p.ParameterDescriptor.IsOptional,
                        type = isBody ? null : schema.type ?? "string",
                        schema = isBody ? schema : null
                    };
                }).ToList(),
                responses = new Dictionary<string, Response> {
                    { "200", new Response { description = "OK", schema = registry.GetOrRegister(description.ResponseDescription.ResponseType ?? description.ResponseDescription.DeclaredType ?? typeof(void)) } }
                }
            };
            foreach (IOperationFilter filter in m_OperationFilters) {
                filter.Apply(operation, registry, description);
            }
            return operation;
        }

        /// <summary>The summary of the action's method in the XML documentation, found by its member name (e.g. "M:N.C.M(System.Int32)").</summary>
        private string Summary(ReflectedHttpActionDescriptor action)
        {
            if (action == null) {
                return null;
            }
            var parameters = action.MethodInfo.GetParameters().Select(p => XmlTypeName(p.ParameterType)).ToList();
            string summary;
            m_Summaries.TryGetValue("M:" + XmlTypeName(action.MethodInfo.DeclaringType) + "." + action.MethodInfo.Name + (parameters.Count > 0 ? "(" + string.Join(",", parameters) + ")" : ""), out summary);
            return summary;
        }

        private static string XmlTypeName(Type type)
        {
            if (!type.IsGenericType) {
                return type.FullName.Replace('+', '.');
            }
            string name = type.GetGenericTypeDefinition().FullName;
            return name.Substring(0, name.IndexOf('`')) + "{" + string.Join(",", type.GetGenericArguments().Select(XmlTypeName)) + "}";
        }
    }
}
