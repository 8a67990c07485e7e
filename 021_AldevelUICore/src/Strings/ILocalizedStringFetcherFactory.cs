namespace Aldevel.UI.Core.Strings
{
    /// <summary>
    /// Creates a localized string fetcher for a given dictionary domain.
    /// </summary>
    public interface ILocalizedStringFetcherFactory
    {
        /// <summary>
        /// Creates the specified dictionary domain.
        /// </summary>
        /// <param name="p_DictionaryDomain">The dictionary domain.</param>
        /// <returns>A localized string fetcher for the dictionary domain</returns>
        ILocalizedStringFetcher Create(string p_DictionaryDomain);
    }
}
