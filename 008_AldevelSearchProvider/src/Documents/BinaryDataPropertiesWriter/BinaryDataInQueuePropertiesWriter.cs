/*
 * Reads the whole stream of a media item into memory and stores the bytes on the indexable
 * document. It then marks the document as not needing the binary data to be downloaded later.
 */
using System;
using System.IO;
using System.Reflection;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter
{
    public class BinaryDataInQueuePropertiesWriter : AbstractBinaryDataPropertiesWriter
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override void AddProperties(AldevelIndexableItem p_AldevelIndexableItem, IIndexableWrapper p_Indexable)
        {
            s_Logger.TraceEntering("AddProperties");

            var item = p_Indexable.Item.GetMediaItem();
            // Starts as an empty array, so a missing stream or a failed read still leaves a
            // non-null, zero-length array on the document.
            var data = new byte[0];

            try
            {
                // GetMediaStream may return null, which is handled below; a using statement with a
                // null resource disposes nothing and does not throw.
                using (var stream = item.GetMediaStream())
                {
                    if (stream != null)
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            stream.CopyTo(memoryStream);
                            data = memoryStream.ToArray();
                        }

                    }
                    else
                    {
                        s_Logger.Warn("The stream of the media item {0} couldn't be fetched. Its binary data will not be indexed.", p_Indexable.Item.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                s_Logger.Error(string.Format("An exception occurred during the fetching of the binary data of the media item {0}.", p_Indexable.Item.ID), ex);
            }

            // Set even when no bytes were read, so once this writer has run the document never
            // asks for a download of the data.
            p_AldevelIndexableItem.MustDownloadBinaryData = false;
            p_AldevelIndexableItem.BinaryData = data;

            s_Logger.TraceExiting("AddProperties");
        }
    }
}
