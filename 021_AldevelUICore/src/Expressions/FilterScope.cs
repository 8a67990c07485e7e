using Aldevel.Framework.Configuration;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Core.Rules.QueryNodes;

namespace Aldevel.UI.Core.Expressions
{
    /// <summary>
    /// Scope for specifying Filtering Rules.
    /// </summary>
    public class FilterScope :
        AbstractCloudObject
    {
        /// <summary>
        /// These strings are the stored property keys; renaming them changes the serialized form.
        /// </summary>
        internal const string ADVANCED_FIELD_NAME = "advanced";
        internal const string CONSTANT_FIELD_NAME = "constant";

        /// <summary>
        /// Advanced Query filter which will be used to put advanced filters on the search queries. This does not modify the <see cref="SearchResultItem"/> instances stored on indexes.
        /// </summary>
        public IQueryNode Advanced
        {
            get
            {
                // Null when no advanced filter is set.
                return GetProperty<IQueryNode>(ADVANCED_FIELD_NAME, null);
            }
            set
            {
                SetProperty(ADVANCED_FIELD_NAME, value);
            }
        }

        /// <summary>
        /// Constant filter which will be used to filter <see cref="SearchResultItem"/> instances which are indexed.
        /// </summary>
        public IQueryNode Constant
        {
            get
            {
                // Null when no constant filter is set.
                return GetProperty<IQueryNode>(CONSTANT_FIELD_NAME, null);
            }
            set
            {
                SetProperty(CONSTANT_FIELD_NAME, value);
            }
        }
    }
}
