using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Databases;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Different methods related to sitecore helper behavior
    /// </summary>
    public interface ISitecoreHelper
    {
        /// <summary>
        /// Wraps the aldevel field map.
        /// </summary>
        /// <param name="p_Index">The current index.</param>
        /// <returns>The wrapped aldevel field map.</returns>
        IAldevelFieldMap GetAldevelFieldMap(ISearchIndex p_Index);

        /// <summary>
        /// Retrieves the database wrapper for the Sitecore database in the current context.
        /// </summary>
        /// <returns>The database wrapper as <see cref="IDatabaseWrapper"/>.</returns>
        IDatabaseWrapper GetDatabase();

        /// <summary>
        /// Wraps the fieldNameTranslator.
        /// </summary>
        /// <param name="p_Index">The current index.</param>
        /// <returns>The wrapper for fieldNameTranslator</returns>
        IFieldNameTranslator GetFieldNameTranslator(ISearchIndex p_Index);

        /// <summary>
        /// Gets first index configured for a database name
        /// </summary>
        /// <param name="p_DatabaseName">The database name.</param>
        /// <returns>First configured index</returns>
        ISearchIndex GetFirstIndexForDatabase(string p_DatabaseName);

        /// <summary>
        /// Gets index names and provides access to different variants.
        /// </summary>
        /// <param name="p_Index">The current Sitecore Index.</param>
        /// <returns>Index names in all usable versions.</returns>
        IIndexNamesBuilder GetIndexNamesBuilder(ISearchIndex p_Index);

        /// <summary>
        /// Gets current index for the Sitecore context
        /// </summary>
        /// <returns>Current Sitecore ISearchIndex</returns>
        ISearchIndex GetSearchIndex();

        /// <summary>
        /// Gets current index for the indexable
        /// </summary>
        /// <param name="p_Indexable">The indexable.</param>
        /// <returns>Current Sitecore ISearchIndex</returns>
        ISearchIndex GetSearchIndex(IIndexable p_Indexable);

        /// <summary>
        /// Gets Sitecore index from it's name.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <returns>ISearchIndex of specified index</returns>
        ISearchIndex GetSearchIndex(string p_IndexName);
    }
}
