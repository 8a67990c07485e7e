/*
 * Forwards deletions to an IProviderUpdateContext through an interface, by either an indexable id
 * or a unique id. Both arguments are checked with Precondition.NotNull before the context is
 * called.
 */
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
    public class ProviderUpdateContextDeleteAccessor : IProviderUpdateContextDeleteAccessor
    {
        public void Delete(IProviderUpdateContext p_Context, IIndexableId p_Id)
        {
            Precondition.NotNull(p_Context, () => () => p_Context);
            Precondition.NotNull(p_Id, () => () => p_Id);

            p_Context.Delete(p_Id);
        }

        /// <summary>
        /// Same checks as the id overload, but the unique id goes to the context's matching Delete
        /// overload.
        /// </summary>
        public void Delete(IProviderUpdateContext p_Context, IIndexableUniqueId p_UniqueId)
        {
            Precondition.NotNull(p_Context, () => () => p_Context);
            Precondition.NotNull(p_UniqueId, () => () => p_UniqueId);

            p_Context.Delete(p_UniqueId);
        }
    }
}
