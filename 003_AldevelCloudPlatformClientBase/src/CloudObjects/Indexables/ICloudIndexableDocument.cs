/*
 * Contract for a document sent to the index. It carries identity (Id, DocumentId, ParentId,
 * OrderingId), its URIs, its file name and file type, and its sizes. Dates are held as strings
 * rather than DateTime values, so their format is left to implementations. Access comes as a
 * sequence of CloudPermissionLevel values. Free-form fields go in the Metadata dictionary.
 */
using System.Collections.Generic;

using Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexables
{
    public interface ICloudIndexableDocument
    {
        #region Id property
        string Id { get; set; }
        #endregion

        #region ClickableUri property
        string ClickableUri { get; set; }
        #endregion

        #region Date property
        string Date { get; set; }
        #endregion

        #region DocumentId property
        string DocumentId { get; set; }
        #endregion

        #region FileName property
        string FileName { get; set; }
        #endregion

        #region FileType property
        string FileType { get; set; }
        #endregion

        #region IndexedDate property
        string IndexedDate { get; set; }
        #endregion

        #region OrderingId property
        /// <summary>
        /// A long, the same type that ICloudPlatformClient's document and delete calls take for
        /// their ordering id.
        /// </summary>
        long OrderingId { get; set; }
        #endregion

        #region ParentId property
        string ParentId { get; set; }
        #endregion

        #region OriginalSize property
        int OriginalSize { get; set; }
        #endregion
        
        #region Permissions property
        IEnumerable<CloudPermissionLevel> Permissions { get; set; }
        #endregion
        
        #region PrintableUri property
        string PrintableUri { get; set; }
        #endregion

        #region Size property
        int Size { get; set; }
        #endregion

        #region Title property
        string Title { get; set; }
        #endregion
        
        #region CompressedRawBinaryData property
        /// <summary>
        /// Binary content can be given in three forms: raw compressed bytes, a string, or the id of
        /// an uploaded file.
        /// </summary>
        byte[] CompressedRawBinaryData { get; set; }
        #endregion
        
        #region CompressedBinaryData property
        string CompressedBinaryData { get; set; }
        #endregion

        #region CompressedBinaryDataFileId property
        string CompressedBinaryDataFileId { get; set; }
        #endregion
        
        #region Metadata property
        /// <summary>
        /// Get-only, so callers add entries to the dictionary the implementation supplies instead
        /// of assigning a new one.
        /// </summary>
        IDictionary<string, object> Metadata { get; }
        #endregion
    }
}
