namespace Aldevel.UI.Core.Strings
{
    /// <summary>
    /// Returns the translated text for a key such as "queryPipelines" through an indexer.
    /// </summary>
    public interface ILocalizedStringFetcher
    {
        /// <summary>
        /// Gets the specified value.
        /// </summary>
        /// <param name="p_Key">
        /// The input string to be translated, e.g. "queryPipelines"
        /// </param>
        /// <returns>
        /// Translated value
        /// </returns>
        string this[string p_Key] { get; }
    }
}
