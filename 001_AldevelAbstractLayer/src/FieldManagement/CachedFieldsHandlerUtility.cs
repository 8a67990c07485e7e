/*
 * Wraps an IFieldsHandlerUtility and memoizes its results. The complete field configs, computed
 * fields and non-translated external fields are each fetched on first read and copied to arrays.
 * Field configs built from FieldInformation are kept per original field name. Invalidate replaces
 * all four caches at once, so the next read goes back to the wrapped utility. The constructor
 * calls Invalidate, so the caches exist before any getter runs. Lazy uses its default thread-safe
 * mode, so concurrent first reads trigger a single fetch.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class CachedFieldsHandlerUtility : ICachedFieldsHandlerUtility
	{
		private readonly IFieldsHandlerUtility m_FieldsHandlerUtility;
        private Lazy<IList<FieldConfig>> m_CompleteFieldConfigCache;
        private Lazy<IList<ExternalFieldConfiguration>> m_ExternalFieldsCache;
        private Lazy<IList<IComputedFieldInformation>> m_ComputedFieldCache;
        /// <summary>
        /// Keyed by OriginalFieldName with the default ordinal, case-sensitive string comparison,
        /// so "Title" and "title" get separate entries.
        /// </summary>
        private ConcurrentDictionary<string, FieldConfig> m_FieldConfigsCache;

	    /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_FieldsHandlerUtility"/> is null</exception>
	    public CachedFieldsHandlerUtility(IFieldsHandlerUtility p_FieldsHandlerUtility)
		{
            Precondition.NotNull(p_FieldsHandlerUtility, () => p_FieldsHandlerUtility);
			m_FieldsHandlerUtility = p_FieldsHandlerUtility;
			Invalidate();
		}

		#region ICachedFieldsHandlerUtility

        public IEnumerable<FieldConfig> GetCompleteFieldConfigs()
        {
            return m_CompleteFieldConfigCache.Value;
        }

        public IEnumerable<FieldConfig> GetCompleteFieldConfigs(string p_IndexName)
        {
            // The index name is ignored, so every index shares the one cached list.
            return GetCompleteFieldConfigs();
        }

        public IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFields()
		{
            return m_ExternalFieldsCache.Value;
		}

        public IEnumerable<IComputedFieldInformation> GetComputedFields()
		{
            return m_ComputedFieldCache.Value;
        }

        /// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_FieldInformation"/> is null</exception>
		public FieldConfig CreateFieldConfigFromFieldInformation(FieldInformation p_FieldInformation)
        {
            Precondition.NotNull(p_FieldInformation, () => p_FieldInformation);
            // Under contention GetOrAdd may run the factory more than once, but only one result is
            // stored. A later call with the same name but a different field type still returns the
            // config cached first.
            FieldConfig result = m_FieldConfigsCache.GetOrAdd(p_FieldInformation.OriginalFieldName,
                                                              key =>
                                                              m_FieldsHandlerUtility.
                                                                  CreateFieldConfigFromFieldInformation(
                                                                      p_FieldInformation));
            return result;
        }

		#endregion

        public void Invalidate()
        {
            // ToArray materializes each sequence, so a lazily evaluated source is enumerated only
            // once per invalidation.
            m_CompleteFieldConfigCache = new Lazy<IList<FieldConfig>>(() => m_FieldsHandlerUtility.GetCompleteFieldConfigs().ToArray());
            m_ComputedFieldCache = new Lazy<IList<IComputedFieldInformation>>(() => m_FieldsHandlerUtility.GetComputedFields().ToArray()); 
            m_ExternalFieldsCache = new Lazy<IList<ExternalFieldConfiguration>>(() => m_FieldsHandlerUtility.GetNonTranslatedExternalFields().ToArray());
            m_FieldConfigsCache = new ConcurrentDictionary<string, FieldConfig>();
        }
    }
}
