// Replacement for the cloud search platform: the platform API (organizations, fields, sources,
// security providers, limits) and the push API (files, documents, identities). The licence call
// always refuses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CloudPlatform
{
    public class Platform
    {
        public const string CONTENT_KEY = "_content";
        private static readonly string[] s_Templates = { "SitecoreOnPremiseFreeEdition", "SitecoreCloudTrialEdition" };
        private static readonly string[] s_BinaryKeys = { "CompressedBinaryData", "CompressedBinaryDataFileId" };

        private readonly Server m_Server;
        private Store Store => m_Server.Store;

        public Platform(Server server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Gives the wildcard segments of the path when it has the pattern's shape, else null.
        /// </summary>
        public static string[] Match(string[] path, string pattern)
        {
            string[] parts = pattern.Split('/');
            if (parts.Length != path.Length)
            {
                return null;
            }
            var captured = new List<string>();
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] == "*")
                {
                    captured.Add(path[i]);
                }
                else if (!string.Equals(parts[i], path[i], StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }
            return captured.ToArray();
        }

        public Response Route(Request request)
        {
            string[] path = request.Segments;
            string method = request.Method;
            string[] m;
            if ((m = Match(path, "rest/monitoring/health")) != null)
                return Response.Json(new JObject { ["status"] = "UP" });
            // This stub answers with one fixed region named local whose endpoints all point at
            // this server, whereas the hosted platform lists its actual regions and their own
            // hosts.
            if ((m = Match(path, "rest/global/regions")) != null)
                return Response.Json(new JArray(new JObject { ["region"] = "local", ["regionName"] = "local", ["regionType"] = "PRIMARY", ["regionEndpoint"] = m_Server.BaseUri, ["mainEndpoint"] = m_Server.BaseUri, ["apiEndpoint"] = m_Server.BaseUri, ["analyticsEndpoint"] = m_Server.BaseUri, ["hostedSearchPagesEndpoint"] = m_Server.BaseUri }));
            if ((m = Match(path, "rest/organizations")) != null)
                return method == "POST" ? CreateOrganization(request) : Response.Json(Page(Store.Organizations.Values.Select(OrganizationInfo), request, "items"));
            if (path.Length > 2 && path[0] == "rest" && path[1] == "organizations")
                return RoutePlatform(request, Store.GetOrganization(path[2]), path.Skip(3).ToArray());
            if (path.Length > 3 && path[0] == "v1" && path[1] == "organizations")
                return RoutePush(request, Store.GetOrganization(path[2]), path.Skip(3).ToArray());
            throw new ApiException(404, "NOT_FOUND", $"No route for {method} /{string.Join("/", path)}.");
        }

        private Response CreateOrganization(Request request)
        {
            string template = request.Get("organizationTemplate", s_Templates[0]);
            if (!s_Templates.Contains(template))
            {
                throw new ApiException(404, "ORGANIZATION_TEMPLATE_NOT_FOUND", $"The organization template '{template}' does not exist.");
            }
            string name = request.Get("name") ?? throw new ApiException(400, "INVALID_PARAMETER", "A name is required.");
            string id = new string(name.ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray()) + Store.Organizations.Count;
            return Response.Json(OrganizationInfo(Store.AddOrganization(id, name)));
        }

        private JObject OrganizationInfo(Organization organization)
        {
            return new JObject { ["id"] = organization.Id, ["displayName"] = organization.Name, ["readOnly"] = false };
        }

        private Response RoutePlatform(Request request, Organization organization, string[] path)
        {
            string method = request.Method;
            string[] m;
            if (path.Length == 0)
                return Response.Json(OrganizationInfo(organization));
            if (Match(path, "status") != null)
                return Response.Json(new JObject
                {
                    ["paused"] = organization.Paused,
                    ["pauseState"] = organization.Paused ? "PAUSED" : "ACTIVE",
                    ["readOnly"] = false,
                    ["provisioningStatus"] = new JObject { ["initialProvisioningDone"] = organization.Provisioned, ["ongoing"] = false, ["status"] = organization.Provisioned ? "HEALTHY" : "NOT_PROVISIONED" }
                });
            if (Match(path, "resume") != null)
            {
                bool wasPaused = organization.Paused;
                organization.Paused = false;
                return Response.Json(new JObject { ["value"] = wasPaused });
            }
            if (Match(path, "launchprovisioning") != null)
            {
                organization.Provisioned = true;
                return Response.Json(null);
            }
            if (Match(path, "license") != null)
                throw new ApiException(403, "LICENSE_REFUSED", "This replacement platform grants no licence.");
            if (Match(path, "limits/content") != null)
                return Response.Json(new JObject
                {
                    ["numberOfDocumentsLimit"] = Limit(organization.DocumentsLimit, organization.DocumentCount),
                    ["numberOfFieldsLimit"] = Limit(organization.FieldsLimit, organization.Fields.Count),
                    ["numberOfSecurityProvidersLimit"] = Limit(organization.SecurityProvidersLimit, organization.SecurityProviders.Count),
                    ["numberOfSourcesLimit"] = Limit(organization.SourcesLimit, organization.Sources.Count)
                });
            if (Match(path, "endpoints") != null)
                return Response.Json(new JObject { ["distributedDns"] = m_Server.BaseUri, ["adminDns"] = m_Server.BaseUri, ["analyticsDns"] = m_Server.BaseUri });
            if (Match(path, "indexes") != null)
                return Response.Json(new JArray(new JObject
                {
                    ["id"] = organization.Id + "-index",
                    ["status"] = new JObject { ["stats"] = new JObject { ["documentCount"] = organization.DocumentCount, ["numberOfQueries"] = organization.NumberOfQueries, ["sourceStatistics"] = new JArray(organization.Documents.Keys) } }
                }));
            if (Match(path, "indexes/page/fields") != null)
                return Response.Json(Page(organization.Fields.Values.Select(field => FieldWithMappings(organization, field)), request, "items"));
            if ((m = Match(path, "indexes/fields/batch/*")) != null)
                return FieldsBatch(request, organization, m[0]);
            if (Match(path, "sources") != null)
                return method == "POST" ? AddSource(request, organization) : Response.Json(new JArray(organization.Sources.Values.Select(source => SourceView(organization, source))));
            if ((m = Match(path, "sources/*")) != null)
                return SourceCall(request, organization, organization.FindSource(m[0]));
            if ((m = Match(path, "sources/*/mappings")) != null)
            {
                JObject source = organization.FindSource(m[0]);
                return Response.Json(new JObject { ["common"] = new JArray(new JObject { ["id"] = "common", ["type"] = "common", ["rules"] = new JArray(Rules(organization, source)) }), ["type"] = new JArray() });
            }
            if ((m = Match(path, "sources/*/mappings/common")) != null)
            {
                var rules = ((JArray) request.Json).Cast<JObject>().ToList();
                rules.Where(rule => string.IsNullOrEmpty((string) rule["id"])).ToList().ForEach(rule => rule["id"] = Guid.NewGuid().ToString("N"));
                organization.MappingRules[(string) organization.FindSource(m[0])["id"]] = rules;
                return Response.Json(null);
            }
            if ((m = Match(path, "sources/*/mappings/*")) != null)
            {
                Rules(organization, organization.FindSource(m[0])).RemoveAll(rule => (string) rule["id"] == m[1]);
                return Response.Json(null);
            }
            if (Match(path, "securityproviders") != null)
                return Response.Json(new JArray(organization.SecurityProviders.Values.Select(provider => ProviderView(organization, provider))));
            if ((m = Match(path, "securityproviders/*")) != null)
                return SecurityProviderCall(request, organization, m[0]);
            if ((m = Match(path, "securitycache/*/entities")) != null)
            {
                Dictionary<string, JObject> entities;
                organization.Identities.TryGetValue(m[0], out entities);
                return Response.Json(Page((entities ?? new Dictionary<string, JObject>()).Values.Select(entity => new JObject { ["name"] = entity["Identity"]?["Name"], ["type"] = entity["Identity"]?["Type"] }), request, "items"));
            }
            // Any POST under securitycache is accepted here with an empty answer and changes
            // nothing, unlike the hosted platform, which acts on such calls.
            if (path[0] == "securitycache" && method == "POST")
                return Response.Json(null);
            if (Match(path, "apikeys") != null)
            {
                var apiKey = (JObject) request.Json ?? new JObject();
                apiKey["id"] = Guid.NewGuid().ToString("N");
                apiKey["value"] = Guid.NewGuid().ToString();
                apiKey["enabled"] = true;
                if (request.Get("apiKeyTemplateId") != null)
                    apiKey["apiKeyTemplateId"] = request.Get("apiKeyTemplateId");
                organization.ApiKeys.Add(apiKey);
                return Response.Json(apiKey);
            }
            // Search pages always come back as an empty list in this stub, whereas the hosted
            // platform lists the organization's pages.
            if (Match(path, "pages") != null)
                return Response.Json(new JArray());
            throw new ApiException(404, "NOT_FOUND", $"No route for {method} {string.Join("/", path)}.");
        }

        private static JObject Limit(long limit, long actualCount)
        {
            return new JObject { ["limit"] = limit, ["actualCount"] = actualCount };
        }

        private static JObject Page(IEnumerable<JObject> all, Request request, string itemsKey)
        {
            List<JObject> items = all.ToList();
            int perPage = (int) Math.Max(1, request.GetLong("perPage", 100));
            int page = (int) request.GetLong("page", 0);
            return new JObject
            {
                [itemsKey] = new JArray(items.Skip(page * perPage).Take(perPage)),
                ["totalEntries"] = items.Count,
                ["totalPage"] = (items.Count + perPage - 1) / perPage,
                ["totalPages"] = (items.Count + perPage - 1) / perPage
            };
        }

        private Response FieldsBatch(Request request, Organization organization, string action)
        {
            CheckNotPaused(organization);
            if (action == "delete")
            {
                foreach (string name in request.Get("fields", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    organization.Fields.Remove(name.Trim());
                }
                return Response.Json(null);
            }
            List<JObject> fields = ((JArray) request.Json).Cast<JObject>().ToList();
            if (fields.Count > organization.FieldBatchLimit)
                throw new ApiException(412, "FIELD_BATCH_TOO_LARGE", $"A batch holds at most {organization.FieldBatchLimit} fields.");
            if (action == "create")
            {
                JObject existing = fields.FirstOrDefault(field => organization.Fields.ContainsKey((string) field["name"]));
                if (existing != null)
                    throw new ApiException(412, "FIELD_ALREADY_EXISTS", $"The field '{existing["name"]}' already exists.");
                if (organization.Fields.Count + fields.Count > organization.FieldsLimit)
                    throw new ApiException(400, "TOO_MANY_FIELDS_IN_ORGANIZATION", $"The organization holds at most {organization.FieldsLimit} fields.");
            }
            foreach (JObject field in fields)
            {
                string name = (string) field["name"];
                if (action == "update" && !organization.Fields.ContainsKey(name))
                    throw new ApiException(404, "FIELD_DOES_NOT_EXIST", $"The field '{name}' does not exist.");
                field.Remove("sources");
                field.Remove("mappings");
                organization.Fields[name] = field;
            }
            return Response.Json(null);
        }

        /// <summary>
        /// A field's sources and mappings are those of the common mapping rules that fill it.
        /// </summary>
        private JObject FieldWithMappings(Organization organization, JObject field)
        {
            var view = (JObject) field.DeepClone();
            var sources = new JArray();
            var mappings = new JArray();
            foreach (JObject source in organization.Sources.Values)
            {
                List<JObject> rules = Rules(organization, source).Where(rule => string.Equals((string) rule["field"], (string) field["name"], StringComparison.OrdinalIgnoreCase)).ToList();
                if (rules.Any())
                {
                    sources.Add(new JObject { ["id"] = source["id"], ["name"] = source["name"] });
                    mappings.Add(new JObject { ["sourceId"] = source["id"], ["sourceName"] = source["name"], ["mappings"] = new JArray(rules.Select(FieldMapping)) });
                }
            }
            view["sources"] = sources;
            view["mappings"] = mappings;
            return view;
        }

        private static JObject FieldMapping(JObject rule)
        {
            return new JObject { ["id"] = rule["id"], ["type"] = "common", ["fieldName"] = rule["field"], ["content"] = string.Join(" ", (rule["content"] ?? new JArray()).Select(content => (string) content)), ["extractionMethod"] = "METADATA" };
        }

        private List<JObject> Rules(Organization organization, JObject source)
        {
            string id = (string) source["id"];
            if (!organization.MappingRules.ContainsKey(id))
            {
                organization.MappingRules[id] = new List<JObject>();
            }
            return organization.MappingRules[id];
        }

        private JObject SourceView(Organization organization, JObject source)
        {
            var view = (JObject) source.DeepClone();
            var information = view["information"] as JObject ?? new JObject();
            information["numberOfDocuments"] = organization.SourceDocuments(source).Count;
            view["information"] = information;
            view["mappings"] = new JArray(Rules(organization, source).Select(FieldMapping));
            return view;
        }

        private Response AddSource(Request request, Organization organization)
        {
            var source = (JObject) request.Json;
            string name = (string) source["name"];
            if (organization.Sources.Values.Any(existing => string.Equals((string) existing["name"], name, StringComparison.OrdinalIgnoreCase)))
                throw new ApiException(412, "SOURCE_ALREADY_EXISTS", $"The source '{name}' already exists.");
            if (organization.Sources.Count >= organization.SourcesLimit)
                throw new ApiException(400, "TOO_MANY_SOURCES", $"The organization holds at most {organization.SourcesLimit} sources.");
            source["id"] = organization.Id + "-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            source.Remove("mappings");
            organization.Sources[(string) source["id"]] = source;
            return Response.Json(SourceView(organization, source));
        }

        private Response SourceCall(Request request, Organization organization, JObject source)
        {
            string id = (string) source["id"];
            switch (request.Method)
            {
                case "PUT":
                    var updated = (JObject) request.Json;
                    updated["id"] = id;
                    updated.Remove("mappings");
                    updated["information"] = source["information"] as JObject ?? new JObject();
                    organization.Sources[id] = updated;
                    return Response.Json(null);
                case "DELETE":
                    organization.Sources.Remove(id);
                    organization.Documents.Remove(id);
                    organization.MappingRules.Remove(id);
                    return Response.Json(null);
                default:
                    return Response.Json(SourceView(organization, source));
            }
        }

        private JObject ProviderView(Organization organization, JObject provider)
        {
            var view = (JObject) provider.DeepClone();
            Dictionary<string, JObject> entities;
            organization.Identities.TryGetValue((string) provider["name"], out entities);
            int count = entities?.Count ?? 0;
            // This stub counts every stored identity as UP_TO_DATE and none as in error, whereas
            // the hosted platform reports each entity's actual state.
            view["statistics"] = new JObject { ["totalNumberOfEntities"] = count, ["numberOfEntitiesInError"] = 0, ["numberOfEntitiesByState"] = new JObject { ["UP_TO_DATE"] = count } };
            return view;
        }

        private Response SecurityProviderCall(Request request, Organization organization, string name)
        {
            JObject provider;
            organization.SecurityProviders.TryGetValue(name, out provider);
            switch (request.Method)
            {
                case "PUT":
                    if (provider == null && organization.SecurityProviders.Count >= organization.SecurityProvidersLimit)
                        throw new ApiException(400, "TOO_MANY_SECURITY_PROVIDERS", $"The organization holds at most {organization.SecurityProvidersLimit} security providers.");
                    var updated = (JObject) request.Json;
                    updated["name"] = name;
                    updated.Remove("statistics");
                    organization.SecurityProviders[name] = updated;
                    return Response.Json(null);
                case "DELETE":
                    if (provider == null)
                        throw new ApiException(404, "SECURITY_PROVIDER_DOES_NOT_EXIST", $"The security provider '{name}' does not exist.");
                    organization.SecurityProviders.Remove(name);
                    organization.Identities.Remove(name);
                    return Response.Json(null);
                default:
                    if (provider == null)
                        throw new ApiException(404, "SECURITY_PROVIDER_DOES_NOT_EXIST", $"The security provider '{name}' does not exist.");
                    return Response.Json(ProviderView(organization, provider));
            }
        }

        private static void CheckNotPaused(Organization organization)
        {
            if (organization.Paused)
                throw new ApiException(400, "ORGANIZATION_IS_PAUSED", $"The organization '{organization.Id}' is paused.");
        }

        private Response RoutePush(Request request, Organization organization, string[] path)
        {
            string[] m;
            if (Match(path, "files") != null)
            {
                string fileId = Guid.NewGuid().ToString("N");
                // The upload URI points back at this server, not at the external storage that the
                // hosted platform hands out for uploads.
                return Response.Json(new JObject { ["uploadUri"] = m_Server.BaseUri + "files/" + fileId, ["fileId"] = fileId, ["requiredHeaders"] = new JObject { ["Content-Type"] = "application/octet-stream" } });
            }
            CheckNotPaused(organization);
            if ((m = Match(path, "sources/*/status")) != null)
            {
                JObject source = organization.FindSource(m[0]);
                var information = source["information"] as JObject ?? new JObject();
                information["sourceStatus"] = request.Get("statusType", "IDLE");
                source["information"] = information;
                return Response.Json(null);
            }
            if ((m = Match(path, "sources/*/documents")) != null)
            {
                JObject source = organization.FindSource(m[0]);
                Dictionary<string, JObject> documents = organization.SourceDocuments(source);
                string documentId = request.Get("documentId") ?? throw new ApiException(400, "INVALID_PARAMETER", "A documentId is required.");
                long orderingId = request.GetLong("orderingId", DateTime.UtcNow.Ticks);
                if (request.Method == "DELETE")
                {
                    Delete(documents, documentId, orderingId, request.Get("deleteChildren") == "true");
                }
                else
                {
                    var document = (JObject) request.Json;
                    document["DocumentId"] = documentId;
                    document["OrderingId"] = orderingId;
                    CheckDocumentLimit(organization, documents, new[] { document });
                    Add(organization, source, document);
                }
                return Response.Json(null, 202);
            }
            if ((m = Match(path, "sources/*/documents/batch")) != null)
            {
                JObject source = organization.FindSource(m[0]);
                Dictionary<string, JObject> documents = organization.SourceDocuments(source);
                JObject batch = JObject.Parse(m_Server.ReadFile(request.Get("fileId")));
                var added = ((JArray) batch["AddOrUpdate"] ?? new JArray()).Cast<JObject>().ToList();
                CheckDocumentLimit(organization, documents, added);
                foreach (JObject document in added)
                {
                    Add(organization, source, document);
                }
                foreach (JObject deleted in (JArray) batch["Delete"] ?? new JArray())
                {
                    Delete(documents, (string) deleted["DocumentId"], (long?) deleted["OrderingId"] ?? long.MaxValue, (bool?) deleted["DeleteChildren"] ?? false);
                }
                return Response.Json(null, 202);
            }
            if ((m = Match(path, "sources/*/documents/olderthan")) != null)
            {
                Dictionary<string, JObject> documents = organization.SourceDocuments(organization.FindSource(m[0]));
                long orderingId = request.GetLong("orderingId", 0);
                foreach (string id in documents.Where(document => (long?) document.Value["OrderingId"] < orderingId).Select(document => document.Key).ToList())
                {
                    documents.Remove(id);
                }
                return Response.Json(null, 202);
            }
            if ((m = Match(path, "providers/*/permissions/batch")) != null)
            {
                JObject set = JObject.Parse(m_Server.ReadFile(request.Get("fileId")));
                long orderingId = request.GetLong("orderingId", 0);
                foreach (JObject entity in ((JArray) set["Members"] ?? new JArray()).Concat((JArray) set["Mappings"] ?? new JArray()))
                {
                    SetIdentity(organization, m[0], entity, orderingId);
                }
                foreach (JObject entity in (JArray) set["Deleted"] ?? new JArray())
                {
                    Identities(organization, m[0]).Remove((string) (entity["Identity"]?["Name"] ?? entity["Name"]) ?? "");
                }
                return Response.Json(null, 202);
            }
            if ((m = Match(path, "providers/*/permissions")) != null || (m = Match(path, "providers/*/mappings")) != null)
            {
                SetIdentity(organization, m[0], (JObject) request.Json, request.GetLong("orderingId", 0));
                return Response.Json(null, 202);
            }
            if ((m = Match(path, "providers/*/permissions/olderthan")) != null)
            {
                Dictionary<string, JObject> identities = Identities(organization, m[0]);
                long orderingId = request.GetLong("orderingId", 0);
                foreach (string name in identities.Where(identity => (long) identity.Value["OrderingId"] < orderingId).Select(identity => identity.Key).ToList())
                {
                    identities.Remove(name);
                }
                return Response.Json(null, 202);
            }
            throw new ApiException(404, "NOT_FOUND", $"No push route for {request.Method} {string.Join("/", path)}.");
        }

        private static Dictionary<string, JObject> Identities(Organization organization, string provider)
        {
            if (!organization.Identities.ContainsKey(provider))
            {
                organization.Identities[provider] = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
            }
            return organization.Identities[provider];
        }

        private static void SetIdentity(Organization organization, string provider, JObject entity, long orderingId)
        {
            string name = (string) entity["Identity"]?["Name"] ?? throw new ApiException(400, "INVALID_IDENTITY", "An identity needs a name.");
            entity["OrderingId"] = orderingId;
            Identities(organization, provider)[name] = entity;
        }

        /// <summary>
        /// Stores a pushed document unless a newer push of it is already held; its binary data,
        /// inline or uploaded, gzip-compressed, becomes its searchable content. Each mapping rule of
        /// its source fills its field from the first of its contents ("%[name]": the pushed value of
        /// that name) the document holds; a field declared multi-value holds the list of its values.
        /// </summary>
        private void Add(Organization organization, JObject source, JObject document)
        {
            Dictionary<string, JObject> documents = organization.SourceDocuments(source);
            string id = (string) document["DocumentId"] ?? throw new ApiException(400, "INVALID_DOCUMENT", "A document needs a DocumentId.");
            JObject existing;
            if (documents.TryGetValue(id, out existing) && (long?) existing["OrderingId"] > (long?) document["OrderingId"])
                return;
            string inline = (string) document["CompressedBinaryData"];
            string fileId = (string) document["CompressedBinaryDataFileId"];
            if (!string.IsNullOrEmpty(inline))
                document[CONTENT_KEY] = Server.Decompress(Convert.FromBase64String(inline));
            else if (!string.IsNullOrEmpty(fileId))
                document[CONTENT_KEY] = m_Server.ReadFile(fileId);
            foreach (string key in s_BinaryKeys)
                document.Remove(key);
            foreach (JObject rule in Rules(organization, source))
            {
                string field = (string) rule["field"];
                JToken value = (rule["content"] ?? new JArray()).Select(content => Regex.Match((string) content, @"^%\[(.+)\]$"))
                    .Select(name => name.Success ? document.GetValue(name.Groups[1].Value, StringComparison.OrdinalIgnoreCase) : null).FirstOrDefault(found => found != null && found.Type != JTokenType.Null);
                if (value == null)
                    continue;
                JObject declared;
                if (organization.Fields.TryGetValue(field, out declared) && (bool?) declared["multiValueFacet"] == true && value.Type == JTokenType.String)
                    value = new JArray(((string) value).Split(new[] { (string) declared["multiValueFacetTokenizers"] }, StringSplitOptions.RemoveEmptyEntries));
                JProperty pushed = document.Properties().FirstOrDefault(property => string.Equals(property.Name, field, StringComparison.OrdinalIgnoreCase));
                if (pushed != null)
                    pushed.Value = value.DeepClone();
                else
                    document[field] = value.DeepClone();
            }
            documents[id] = document;
        }

        private static void CheckDocumentLimit(Organization organization, Dictionary<string, JObject> documents, IEnumerable<JObject> added)
        {
            int newDocuments = added.Select(document => (string) document["DocumentId"]).Distinct().Count(id => id != null && !documents.ContainsKey(id));
            if (organization.DocumentCount + newDocuments > organization.DocumentsLimit)
                throw new ApiException(400, "DOCUMENT_LIMIT_EXCEEDED", "License document limit exceeded. Indexing operations are disabled.");
        }

        private static void Delete(Dictionary<string, JObject> documents, string documentId, long orderingId, bool deleteChildren)
        {
            JObject existing;
            if (documents.TryGetValue(documentId ?? "", out existing) && (long?) existing["OrderingId"] <= orderingId)
                documents.Remove(documentId);
            if (!deleteChildren)
                return;
            foreach (var child in documents.Where(document => document.Key.StartsWith(documentId.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase)
                                                              || string.Equals((string) document.Value["parentId"], documentId, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                Delete(documents, child.Key, orderingId, true);
            }
        }
    }
}
