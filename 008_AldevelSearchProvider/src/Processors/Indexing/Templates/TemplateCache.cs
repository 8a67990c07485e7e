/*
 * Keeps templates per search index name, each index holding a map from Sitecore ID to template. An
 * index entry exists only after SetTemplates. Until then, and after ClearTemplates, every lookup
 * returns false and every add or update does nothing. Both levels are concurrent dictionaries, and
 * index names match regardless of case.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Items;
using Aldevel.Framework.Templates;
using Sitecore.Data;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates {
    public class TemplateCache : ITemplateCache {
        /// <summary>
        /// Outer keys use OrdinalIgnoreCase, so "Web" and "web" share one entry.
        /// </summary>
        readonly IDictionary<string, IDictionary<ID, ITemplate>> m_PerIndexTemplateCache;

        /// <summary>
        /// A single static instance created in the static constructor. The processors' default
        /// constructors use it, so cached templates persist across pipeline runs.
        /// </summary>
        public static ITemplateCache Singleton { get; private set; }

        static TemplateCache() {
            Singleton = new TemplateCache();
        }

        public TemplateCache() {
            m_PerIndexTemplateCache = new ConcurrentDictionary<string, IDictionary<ID, ITemplate>>(StringComparer.OrdinalIgnoreCase);
        }

        public void ClearTemplates(string p_IndexName) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // Drops the whole index entry; the next AddTemplatesWithLayout run for that index
            // rebuilds it.
            m_PerIndexTemplateCache.Remove(p_IndexName);
        }

        public bool HasTemplate(string p_IndexName, ID p_TemplateId) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_TemplateId, () => p_TemplateId);

            bool hasTemplate = false;
            IDictionary<ID, ITemplate> templates;

            if (m_PerIndexTemplateCache.TryGetValue(p_IndexName, out templates)) {
                // Returns false when the index has no entry as well as when the ID is absent.
                hasTemplate = templates.ContainsKey(p_TemplateId);
            }

            return hasTemplate;
        }

        public void SetTemplates(string p_IndexName, IEnumerable<ITemplate> p_Templates) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_Templates, () => p_Templates);

            // Replaces any existing entry for the index. ToDictionary throws if two templates left
            // after Distinct still share an ID; the assignment then never happens, so the previous
            // entry stays.
            m_PerIndexTemplateCache[p_IndexName] = new ConcurrentDictionary<ID, ITemplate>(
                p_Templates.SelectOrDefault(template => template).Distinct(new TemplateEqualityComparer()).ToDictionary(template => new ID(template.ID), template => template));
        }

        public bool TryAddOrUpdateTemplate(string p_IndexName, ITemplate p_Template) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_Template, () => p_Template);

            bool isSuccessful = false;
            IDictionary<ID, ITemplate> templates;

            if (m_PerIndexTemplateCache.TryGetValue(p_IndexName, out templates)) {
                // Inserts or overwrites, and fails only when the index has no entry.
                templates[new ID(p_Template.ID)] = p_Template;
                isSuccessful = true;
            }

            return isSuccessful;
        }

        public bool TryAddTemplate(string p_IndexName, ITemplate p_Template) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_Template, () => p_Template);

            bool isSuccessful = false;
            IDictionary<ID, ITemplate> templates;

            if (m_PerIndexTemplateCache.TryGetValue(p_IndexName, out templates)) {
                ID templateId = new ID(p_Template.ID);

                // A template already cached under the same ID is kept, and false is returned.
                if (!templates.ContainsKey(templateId)) {
                    templates[templateId] = p_Template;
                    isSuccessful = true;
                }
            }

            return isSuccessful;
        }

        public bool TryGetTemplate(string p_IndexName, ID p_TemplateId, out ITemplate p_Template) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_TemplateId, () => p_TemplateId);

            bool isSuccessful = false;
            // p_Template is null whenever the method returns false.
            p_Template = null;
            IDictionary<ID, ITemplate> templates;

            if (m_PerIndexTemplateCache.TryGetValue(p_IndexName, out templates)) {
                isSuccessful = templates.TryGetValue(p_TemplateId, out p_Template);
            }

            return isSuccessful;
        }

        public bool TryGetTemplates(string p_IndexName, out IEnumerable<ITemplate> p_Templates) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            bool isSuccessful = false;
            // Returns true even for an empty cached set, and false with an empty sequence when the
            // index has no entry. AddTemplatesWithLayout relies on this to decide whether to
            // rebuild.
            p_Templates = Enumerable.Empty<ITemplate>();

            IDictionary<ID, ITemplate> templates;

            if (m_PerIndexTemplateCache.TryGetValue(p_IndexName, out templates)) {
                isSuccessful = true;
                p_Templates = templates.Values;
            }

            return isSuccessful;
        }

        public bool TryUpdateTemplate(string p_IndexName, ITemplate p_Template) {
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_Template, () => p_Template);

            bool isSuccessful = false;
            IDictionary<ID, ITemplate> templates;

            if (m_PerIndexTemplateCache.TryGetValue(p_IndexName, out templates)) {
                ID templateId = new ID(p_Template.ID);

                // Unlike TryAddOrUpdateTemplate, this does not add a template whose ID is not
                // cached; it returns false instead.
                if (templates.ContainsKey(templateId)) {
                    templates[templateId] = p_Template;
                    isSuccessful = true;
                }
            }

            return isSuccessful;
        }
    }
}
