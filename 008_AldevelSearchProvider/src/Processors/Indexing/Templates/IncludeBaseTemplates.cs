/*
 * Extends the template list in the pipeline arguments with every base template reachable from the
 * listed templates, following base links recursively. A base template is taken from the index's
 * template cache when present. Otherwise it comes from the template's own base template list and
 * is then added to that cache. The result replaces the arguments' list, with one entry per
 * template ID.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Templates;
using Sitecore.Data;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates {
    public class IncludeBaseTemplates : IProcessor<AldevelIndexingGetTemplatesArgs> {
        static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        readonly ITemplateCache m_TemplateCache;

        public IncludeBaseTemplates()
            : this(TemplateCache.Singleton) {
        }

        internal IncludeBaseTemplates(ITemplateCache p_TemplateCache) {
            Precondition.NotNull(p_TemplateCache, () => p_TemplateCache);

            m_TemplateCache = p_TemplateCache;
        }

        public void Process(AldevelIndexingGetTemplatesArgs p_Args) {
            s_Logger.Debug("Including base templates for index {0}.", p_Args.IndexName);
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            int originalCount = p_Args.Templates.Count;
            // Deduplicates the incoming list by ID, keeping the first entry when several share an
            // ID.
            Dictionary<ID, ITemplate> templates = p_Args.Templates.SelectOrDefault(template => template).GroupBy(template => new ID(template.ID)).ToDictionary(group => group.Key, group => group.First());
            // Shared across the whole walk, so each template's bases are expanded once; this also
            // ends recursion on cyclic inheritance.
            HashSet<ID> processedTemplates = new HashSet<ID>();

            foreach (ITemplate template in p_Args.Templates) {
                if (template != null) {
                    IncludeParentTemplates(p_Args.IndexName, templates, template, processedTemplates);
                }
            }

            // Refills from the dictionary, so the output has no duplicate IDs and its order
            // follows the dictionary rather than the input.
            p_Args.Templates.Clear();
            templates.Values.ForEach(p_Args.Templates.Add);
            stopwatch.Stop();

            s_Logger.Debug("Included base templates for index {0}. Templates before: {1}. Templates after: {2}. Duration: {3}.", p_Args.IndexName, originalCount, p_Args.Templates.Count, stopwatch.Elapsed);
        }

        void IncludeParentTemplates(string p_IndexName, IDictionary<ID, ITemplate> p_Templates, ITemplate p_Template, HashSet<ID> p_ProcessedTemplates) {
            if (p_Template != null) {
                foreach (ITemplate baseTemplate in GetBaseTemplates(p_IndexName, p_Template, p_ProcessedTemplates)) {
                    if (baseTemplate != null) {
                        ID baseTemplateId = new ID(baseTemplate.ID);
                        // A template already in the list is kept and is not replaced by the copy
                        // fetched as a base.
                        if (!p_Templates.ContainsKey(baseTemplateId)) {
                            p_Templates[baseTemplateId] = baseTemplate;
                        }

                        // Recurses even when the base was already listed, because its own bases
                        // may not be. For A based on B and B based on A: A yields [B], B yields
                        // [A], then A is already processed and yields nothing.
                        IncludeParentTemplates(p_IndexName, p_Templates, baseTemplate, p_ProcessedTemplates);
                    }
                }
            }
        }

        IEnumerable<ITemplate> GetBaseTemplates(string p_IndexName, ITemplate p_Template, HashSet<ID> p_ProcessedTemplates) {
            ID templateId = new ID(p_Template.ID);
            IEnumerable<ID> baseTemplateIds = p_Template.GetBaseTemplateIds();
            List<ITemplate> baseTemplates = new List<ITemplate>();

            // An already expanded template gets an empty list, which is what stops
            // IncludeParentTemplates from recursing.
            if (!p_ProcessedTemplates.Contains(templateId)) {
                foreach (ID baseTemplateId in baseTemplateIds) {
                    // The Lazy defers reading the template's base templates until a cache miss
                    // needs them.
                    ITemplate baseTemplate = FetchBaseTemplate(p_IndexName, baseTemplateId, new Lazy<IEnumerable<ITemplate>>(p_Template.GetBaseTemplates));

                    if (baseTemplate != null) {
                        baseTemplates.Add(baseTemplate);
                    }

                    // Recorded only while iterating base IDs, so a template with no bases is never
                    // recorded; it still yields an empty list.
                    p_ProcessedTemplates.Add(templateId);
                }
            }

            return baseTemplates;
        }

        ITemplate FetchBaseTemplate(string p_IndexName, ID p_TemplateId, Lazy<IEnumerable<ITemplate>> p_DbBaseTemplates) {
            ITemplate baseTemplate;

            // Returns null when neither the cache nor the template's own bases hold the ID;
            // callers skip nulls.
            if (!m_TemplateCache.TryGetTemplate(p_IndexName, p_TemplateId, out baseTemplate)) {
                baseTemplate = p_DbBaseTemplates.Value.FirstOrDefault(template => new ID(template.ID) == p_TemplateId);

                if (baseTemplate != null) {
                    s_Logger.Debug("Template {0} is missing in cache for index {1}. Caching template.", p_TemplateId, p_IndexName);
                    // TryAddTemplate adds only when the index already has a cache entry and the ID
                    // is absent. Its result is ignored.
                    m_TemplateCache.TryAddTemplate(p_IndexName, baseTemplate);
                }
            }

            return baseTemplate;
        }
    }
}
