// Stand-in for Swashbuckle's Swashbuckle.Application.SwaggerDocsConfig: the document options, turned into the provider that serves the document.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using System.Xml.Linq;
using Swashbuckle.Swagger;

namespace Swashbuckle.Application
{
    public class SwaggerDocsConfig
    {
        private readonly VersionInfoBuilder m_Versions = new VersionInfoBuilder();
        private readonly List<Func<ISchemaFilter>> m_SchemaFilters = new List<Func<ISchemaFilter>>();
        private readonly List<Func<IOperationFilter>> m_OperationFilters = new List<Func<IOperationFilter>>();
        private readonly List<Func<IDocumentFilter>> m_DocumentFilters = new List<Func<IDocumentFilter>>();
        private Func<ApiDescription, string, bool> m_VersionSupportResolver;
        private Func<IEnumerable<ApiDescription>, ApiDescription> m_ConflictingActionsResolver;
        private Func<ISwaggerProvider, ISwaggerProvider> m_CustomProvider = provider => provider;
        private IEnumerable<string> m_Schemes;

        internal bool IsPrettyPrinted { get; private set; }

        internal IEnumerable<string> VersionNames
        {
            get { return m_Versions.Versions.Keys; }
        }

        public SwaggerDocsConfig()
        {
            m_Versions.Version("v1", "API");
        }

        public void SchemaFilter<TFilter>() where TFilter : ISchemaFilter, new()
        {
            m_SchemaFilters.Add(() => new TFilter());
        }

        public void DocumentFilter<TFilter>() where TFilter : IDocumentFilter, new()
        {
            m_DocumentFilters.Add(() => new TFilter());
        }

        public void OperationFilter(Func<IOperationFilter> factory)
        {
            m_OperationFilters.Add(factory);
        }

        private readonly Dictionary<string, string> m_Summaries = new Dictionary<string, string>();

        /// <summary>Reads the member summaries of an XML documentation file: they become the operations' summaries.</summary>
        public void IncludeXmlComments(string xmlCommentsPath)
        {
            // Only member summaries are kept here; Swashbuckle also takes remarks, parameter and
            // response comments, and type and property summaries for schemas.
            foreach (XElement member in XDocument.Load(xmlCommentsPath).Descendants("member").Where(m => m.Element("summary") != null)) {
                m_Summaries[(string) member.Attribute("name")] = string.Join(" ", member.Element("summary").Value.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        public void Schemes(IEnumerable<string> schemes)
        {
            m_Schemes = schemes;
        }

        public void MultipleApiVersions(Func<ApiDescription, string, bool> versionSupportResolver, Action<VersionInfoBuilder> configure)
        {
            m_Versions.Versions.Clear();
            configure(m_Versions);
            m_VersionSupportResolver = versionSupportResolver;
        }

        public void ResolveConflictingActions(Func<IEnumerable<ApiDescription>, ApiDescription> conflictingActionsResolver)
        {
            m_ConflictingActionsResolver = conflictingActionsResolver;
        }

        public void CustomProvider(Func<ISwaggerProvider, ISwaggerProvider> customProviderFactory)
        {
            m_CustomProvider = customProviderFactory;
        }

        public void PrettyPrint()
        {
            IsPrettyPrinted = true;
        }

        internal ISwaggerProvider GetSwaggerProvider(HttpConfiguration httpConfig)
        {
            var generator = new SwaggerGenerator(httpConfig.Services.GetApiExplorer(), m_Versions.Versions, m_VersionSupportResolver, m_ConflictingActionsResolver, m_Schemes, m_Summaries,
                m_SchemaFilters.Select(f => f()).ToList(), m_OperationFilters.Select(f => f()).ToList(), m_DocumentFilters.Select(f => f()).ToList());
            return m_CustomProvider(generator);
        }
    }
}
