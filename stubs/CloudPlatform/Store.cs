// Replacement for the cloud search platform: the in-memory state the replacement server answers from.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudPlatform
{
    /// <summary>
    /// Everything is held in this process's memory and is gone when it stops, while the real
    /// platform keeps organizations, sources and documents across restarts.
    /// </summary>
    public class Store
    {
        public Dictionary<string, Organization> Organizations { get; } = new Dictionary<string, Organization>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();
        public Dictionary<string, SearchToken> Tokens { get; } = new Dictionary<string, SearchToken>();
        public List<JObject> AnalyticsEvents { get; } = new List<JObject>();
        /// <summary>Queries searched or logged, the source of query suggestions.</summary>
        public List<string> Queries { get; } = new List<string>();

        public Organization AddOrganization(string id, string name)
        {
            return Organizations[id] = new Organization { Id = id, Name = name };
        }

        public Organization GetOrganization(string id)
        {
            Organization organization;
            if (id == null || !Organizations.TryGetValue(id, out organization))
            {
                throw new ApiException(404, "ORGANIZATION_DOES_NOT_EXIST", $"The organization '{id}' does not exist.");
            }
            return organization;
        }

        public JObject Dump()
        {
            return new JObject
            {
                ["organizations"] = new JArray(Organizations.Values.Select(organization => organization.Dump())),
                ["files"] = new JObject(Files.Select(file => new JProperty(file.Key, file.Value.Length))),
                ["tokens"] = new JObject(Tokens.Select(token => new JProperty(token.Key, new JArray(token.Value.Identities)))),
                ["analyticsEvents"] = new JArray(AnalyticsEvents)
            };
        }
    }

    public class Organization
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Paused { get; set; }
        public bool Provisioned { get; set; } = true;
        public long DocumentsLimit { get; set; } = 100000;
        public long FieldsLimit { get; set; } = 1000;
        public int FieldBatchLimit { get; set; } = 500;
        public long SecurityProvidersLimit { get; set; } = 5;
        public long SourcesLimit { get; set; } = 50;
        public int NumberOfQueries { get; set; }

        public SortedDictionary<string, JObject> Fields { get; } = new SortedDictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, JObject> Sources { get; } = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, List<JObject>> MappingRules { get; } = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, JObject> SecurityProviders { get; } = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Security provider name -> identity name -> pushed expanded entity.</summary>
        public Dictionary<string, Dictionary<string, JObject>> Identities { get; } = new Dictionary<string, Dictionary<string, JObject>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Source id -> document id -> stored document.</summary>
        public Dictionary<string, Dictionary<string, JObject>> Documents { get; } = new Dictionary<string, Dictionary<string, JObject>>(StringComparer.OrdinalIgnoreCase);
        public List<JObject> ApiKeys { get; } = new List<JObject>();

        public long DocumentCount => Documents.Values.Sum(documents => documents.Count);

        public JObject FindSource(string idOrName)
        {
            return Sources.TryGetValue(idOrName ?? "", out JObject source) ? source
                : Sources.Values.FirstOrDefault(candidate => string.Equals((string) candidate["name"], idOrName, StringComparison.OrdinalIgnoreCase))
                  ?? throw new ApiException(404, "SOURCE_DOES_NOT_EXIST", $"The source '{idOrName}' does not exist.");
        }

        public Dictionary<string, JObject> SourceDocuments(JObject source)
        {
            string id = (string) source["id"];
            if (!Documents.ContainsKey(id))
            {
                Documents[id] = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
            }
            return Documents[id];
        }

        public IEnumerable<JObject> AllDocuments => Documents.Values.SelectMany(documents => documents.Values);

        public JObject Dump()
        {
            return new JObject
            {
                ["id"] = Id,
                ["name"] = Name,
                ["paused"] = Paused,
                ["fields"] = new JArray(Fields.Values),
                ["sources"] = new JArray(Sources.Values),
                ["mappingRules"] = JObject.FromObject(MappingRules),
                ["securityProviders"] = new JArray(SecurityProviders.Values),
                ["identities"] = JObject.FromObject(Identities),
                ["documents"] = JObject.FromObject(Documents.ToDictionary(source => source.Key, source => source.Value.Values.Select(document =>
                    new JObject(document.Properties().Where(property => property.Name != Platform.CONTENT_KEY))))),
                ["apiKeys"] = new JArray(ApiKeys)
            };
        }
    }

    public class SearchToken
    {
        public string OrganizationId { get; set; }
        public List<JObject> Identities { get; set; }
        public DateTime Expires { get; set; }
    }
}
