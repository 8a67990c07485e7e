using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Fields
{
    /// <summary>
    ///     Class that can query for fields.
    /// </summary>
    public class FieldQueryHelper : IFieldQueryHelper
    {
        #region Constants

        /// <summary>
        /// The doubled braces give literal braces around the first argument, so the id becomes
        /// "{...}" in the query.
        /// </summary>
        private const string SEARCH_FIELD_BY_NAME_QUERY =
            "fast:/sitecore/templates//*[@@templateid='{{{0}}}' and @@name='{1}']";

        #endregion

        #region IFieldQueryHelper Members

        /// <summary>
        /// Query items by field name.
        /// </summary>
        /// <param name="p_FieldName">Name of the field.</param>
        /// <param name="p_IndexDatabases">The index databases.</param>
        /// <returns>
        /// Collection of items.
        /// </returns>
        public IEnumerable<IItem> QueryByFieldName(string p_FieldName, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
        {
            // The field name is inserted as-is, so a name with a single quote breaks the query.
            string query = string.Format(SEARCH_FIELD_BY_NAME_QUERY, @"455A3E98-A627-4B40-8035-E683A0331AC7",
                p_FieldName);

            // Invalid databases are skipped instead of throwing; with none valid, the result is
            // empty. Evaluation is deferred until the result is enumerated.
            return p_IndexDatabases.Where(database => database.IsDatabaseValid())
                .SelectMany(database => database.SelectItems(query));
        }

        #endregion
    }
}
