using System.Collections.Generic;

namespace Aldevel.UI.Core.Strings
{
    /// <summary>
    /// Fetches translated interface dictionaries. GetLocalizedStrings takes extra dictionary IDs to
    /// fetch with the rest. GetLocalizedDictionary is marked obsolete, so every call to it raises a
    /// compiler warning pointing to its replacement.
    /// </summary>
    public interface ILocalizedDictionaryFetcher
    {
        /// <summary>
        /// Obsolete method to fetch a single dictionary result which is not
        /// localized in all the cases, fixed in this introduction of
        /// GetLocalizedStrings() method. The method will be removed in future
        /// releases.
        /// </summary>
        [System.Obsolete("Use \"GetLocalizedStrings(IEnumerable<string> p_AdditionalDictionariesIds)\" instead.")]
        IDictionary<string, string> GetLocalizedDictionary();

        /// <summary>
        /// Gets localized dictionaries from the Aldevel For Sitecore Service API
        /// </summary>
        /// <param name="p_AdditionalDictionariesIds">Additional dictionary IDs to be fetched also from the service</param>
        /// <returns>A LocalizedStringsModel instance filled with the required dictionaries</returns>
        LocalizedStringsModel GetLocalizedStrings(IEnumerable<string> p_AdditionalDictionariesIds);
    }
}
