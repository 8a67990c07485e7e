using Aldevel.Framework.Fields;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Provides different helpers for fields operations.
    /// </summary>
    public interface IFieldHelpersFactory
    {
        /// <summary>
        /// Gets a helper to convert Sitecore field names into Aldevel field names.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <returns>The Aldevel field name translator</returns>
        IToAldevelFieldTranslator GetToAldevelFieldTranslator(string p_IndexName);

        /// <summary>
        /// Gets a helper to get external fields' names.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <returns>External fields fetcher</returns>
        IExternalFieldsFetcher GetExternalFieldsFetcher(string p_IndexName);

        /// <summary>
        /// Gets a helper to get source specific fields' names.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <returns>Source specific fields fetcher</returns>
        ISourceSpecificFieldsFetcher GetSourceSpecificFieldsFetcher(string p_IndexName);
    }
}
