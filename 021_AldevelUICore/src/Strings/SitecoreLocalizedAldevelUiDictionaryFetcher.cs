/*
 * Builds one key-to-phrase map from dictionary items in a Sitecore database. The fixed root path
 * is read first, then each extra root id in the given order, and entries from the extra
 * dictionaries overwrite entries with the same key. Each root is walked depth-first below itself,
 * items with an empty Key are skipped, and within one root the first item found for a key wins.
 * Keys that already existed when overwritten are logged in one warning and returned with the
 * merged labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.Collections;

namespace Aldevel.UI.Core.Strings
{
    public class SitecoreLocalizedAldevelUiDictionaryFetcher : ILocalizedDictionaryFetcher
    {
        private const string ALDEVEL_UI_DICTIONARY_ROOT_ITEM_PATH = "/sitecore/System/Dictionary/Aldevel Hive";

        private readonly IDatabaseWrapper m_DatabaseWrapper;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string DICTIONARY_KEY_FIELD_NAME = "Key";
        private const string DICTIONARY_PHRASE_FIELD_NAME = "Phrase";

        public SitecoreLocalizedAldevelUiDictionaryFetcher(IDatabaseWrapper p_DatabaseWrapper)
        {
            Precondition.NotNull(p_DatabaseWrapper, ()=> p_DatabaseWrapper);

            m_DatabaseWrapper = p_DatabaseWrapper;
        }

        [Obsolete("Use \"SitecoreLocalizedAldevelUiDictionaryFetcher(IDatabaseWrapper)\" instead.")]
        public SitecoreLocalizedAldevelUiDictionaryFetcher(IDatabaseWrapper p_DatabaseWrapper, ILocalizedStringFetcher p_AldevelHiveLocalizedStringFetcher) : this(p_DatabaseWrapper)
        {
        }

        [Obsolete("Use \"SitecoreLocalizedAldevelUiDictionaryFetcher(IDatabaseWrapper)\" instead.")]
        public SitecoreLocalizedAldevelUiDictionaryFetcher(IDatabaseWrapper p_DatabaseWrapper, ILocalizedStringFetcherFactory p_LocalizedStringFetcherFactory) : this(p_DatabaseWrapper)
        {
        }

        public IDictionary<string, string> GetLocalizedDictionary()
        {
            // An empty list means only the fixed root is read, so no key can be reported as
            // conflicting.
            return GetLocalizedStrings(new List<string>()).Labels;
        }

        public LocalizedStringsModel GetLocalizedStrings(IEnumerable<string> p_AdditionalDictionariesIds)
        {
            Precondition.NotNull(p_AdditionalDictionariesIds, () => p_AdditionalDictionariesIds);

            var label = GetDictionary(ALDEVEL_UI_DICTIONARY_ROOT_ITEM_PATH);
            var additionalDictionaries = GetDictionaries(p_AdditionalDictionariesIds);

            // A set, so a key that is overwritten several times is reported once. For example, if
            // the base, A and B all define "Save", B's phrase is kept and "Save" is listed once.
            var conflictingDictionaryEntries = new HashSet<string>();
            foreach (var dictionary in additionalDictionaries)
            {
                foreach (var translation in dictionary)
                {
                    // The check covers keys added by earlier extra dictionaries as well as base
                    // keys.
                    if (label.ContainsKey(translation.Key))
                    {
                        conflictingDictionaryEntries.Add(translation.Key);
                    }
                    // Indexer assignment instead of Add, so a later dictionary replaces the
                    // earlier value rather than throwing on a duplicate key.
                    label[translation.Key] = translation.Value;
                }
            }

            if (conflictingDictionaryEntries.Count > 0)
            {
                s_Logger.Warn("Aldevel dictionary entries using the keys: <" + string.Join(", ", conflictingDictionaryEntries) + "> are in conflict with one or more others keys.");
            }

            return new LocalizedStringsModel { Labels = label, ConflictingDictionaryEntries = conflictingDictionaryEntries.ToList() };
        }

        /// <summary>
        /// Lazy: each root is fetched only when the merge loop reaches it, so an error for one id
        /// surfaces inside that loop.
        /// </summary>
        private IEnumerable<IDictionary<string, string>> GetDictionaries(IEnumerable<string> p_DictionariesIds)
        {
            foreach (string id in p_DictionariesIds)
            {
                yield return GetDictionary(id);
            }
        }

        private IDictionary<string, string> GetDictionary(String p_RootItemId)
        {
            var rootItem = m_DatabaseWrapper.GetItem(p_RootItemId);

            // GroupBy then First keeps the first item in traversal order for a repeated key, which
            // stops ToDictionary from throwing. Phrases are read only for the kept items.
            return FetchAllChildrenItems(rootItem)
                .Select(item => new { Key = item.GetFieldValue(DICTIONARY_KEY_FIELD_NAME), Item = item })
                .Where(entry => !string.IsNullOrEmpty(entry.Key))
                .GroupBy(entry => entry.Key)
                .Select(group => group.First())
                .ToDictionary(entry => entry.Key, entry => GetTranslation(entry.Item, entry.Key));
        }

        /// <summary>
        /// The top call leaves out the root itself. Recursive calls pass true, so each descendant
        /// is yielded before its own children.
        /// </summary>
        private IEnumerable<IItem> FetchAllChildrenItems(IItem p_Item, bool p_ReturnRootItem=false)
        {
            if (p_ReturnRootItem)
            {
                yield return p_Item;
            }
            foreach (var child in p_Item.GetChildren(ChildListOptions.AllowReuse))
            {
                foreach (var subchild in FetchAllChildrenItems(child, true))
                {
                    yield return subchild;
                }
            }
        }

        private string GetTranslation(IItem p_Item, string p_Key)
        {
            // The phrase is returned as read, so an item with an empty phrase still adds its key.
            string translation = p_Item.GetFieldValue(DICTIONARY_PHRASE_FIELD_NAME);
            s_Logger.Debug("Retrieved dictionary entry for: '" + p_Key + "' with value: '" + translation + "'");
            return translation;
        }
    }
}
