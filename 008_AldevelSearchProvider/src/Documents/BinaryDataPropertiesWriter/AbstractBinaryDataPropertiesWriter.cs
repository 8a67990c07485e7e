using System.Reflection;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter
{
    public abstract class AbstractBinaryDataPropertiesWriter : IBinaryDataPropertiesWriter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Writes the media item indexable properties required for incremental update
        /// => this enables us to avoid query the db for the binary content
        /// </summary>
        public virtual void WriteProperties(AldevelIndexableItem p_AldevelIndexableItem, IIndexableWrapper p_Indexable)
        {
            s_Logger.TraceEntering("WriteProperties");

            // Both arguments are required even when the item is not media.
            Precondition.NotNull(p_AldevelIndexableItem, () => () => p_AldevelIndexableItem);
            Precondition.NotNull(p_Indexable, () => () => p_Indexable);

            if (IsMediaItem(p_Indexable))
            {
                var mediaItem = p_Indexable.Item.GetMediaItem();
                // Empty media (size 0) is skipped, leaving the document's binary properties
                // untouched.
                if (mediaItem != null && mediaItem.Size > 0)
                {
                    AddProperties(p_AldevelIndexableItem, p_Indexable);
                }
            }

            s_Logger.TraceExiting("WriteProperties");
        }

        /// <summary>
        /// Avoids clumsy casting
        /// </summary>
        protected bool IsMediaItem(IIndexableWrapper p_Indexable)
        {
            Precondition.NotNull(p_Indexable, () => () => p_Indexable);
            return p_Indexable.Item != null && p_Indexable.Item.Paths != null && p_Indexable.Item.Paths.IsMediaItem;
        }

        /// <summary>
        /// Concrete child class in charge of writing data
        /// </summary>
        protected abstract void AddProperties(AldevelIndexableItem p_AldevelIndexableItem, IIndexableWrapper p_Indexable);
    }
}
