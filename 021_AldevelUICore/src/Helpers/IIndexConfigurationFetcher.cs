using Aldevel.Framework.Configuration;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// An helper class that allows to retrieve instances of different configuration interfaces for a given index.
    /// </summary>
    public interface IIndexConfigurationFetcher
    {
        /// <summary>
        /// Retrieves the query configuration for the index.
        /// </summary>
        /// <param name="p_IndexName">The name of the index.</param>
        /// <returns>The query configuration for the index.</returns>
        IQueryConfiguration GetQueryConfiguration(string p_IndexName);

        /// <summary>
        /// Retrieves the query configuration for the index by passing in an <see cref="IIndexable"/> instance.
        /// </summary>
        /// <param name="p_Indexable">The <see cref="IIndexable"/> instance.</param>
        /// <returns>The query configuration for the index.</returns>
        IQueryConfiguration GetQueryConfiguration(IIndexable p_Indexable);
    }
}
