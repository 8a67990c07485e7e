/*
 * Turns an indexable item into a new cloud document. The item's identity, URI and date fields are
 * copied first, then metadata, binary content and permissions are filled in that order. Binary
 * content is gzip-compressed unless the item is audio, RSS, video or XML, or is a small image
 * whose pixel dimensions fall below a minimum; in those cases a FileType label is set instead.
 * Metadata keys are merged case-insensitively with keys already on the document. A static flag
 * shared by all instances limits the warning about skipped content to one, while each skipped
 * document still gets a debug line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.Security;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;
using Aldevel.CloudPlatformClientBase.DocumentManagement.Permissions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
    public class CloudIndexableDocumentFactory : ICloudIndexableDocumentFactory
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set on the first skipped binary content and never reset here, so the warning is emitted
        /// once for all factories.
        /// </summary>
        private static bool s_InvalidBinaryDataLogged;
        private readonly ICompressedStreamHandler m_CompressedStreamHandler;
        private readonly IPermissionsProvider m_PermissionsProvider;
        private readonly ISecurityModelMapper<IList<CloudPermissionLevel>> m_SecurityMapper;
        private readonly IAldevelIndexableItemHelper m_AldevelIndexableItemHelper;
        private readonly IAldevelSettings m_AldevelSettings;

        /// <summary>
        /// Builds default settings from a SettingsWrapper, so only the other four dependencies come
        /// from the caller.
        /// </summary>
        public CloudIndexableDocumentFactory(ICompressedStreamHandler p_CompressedStreamHandler, IPermissionsProvider p_PermissionsProvider,
            ISecurityModelMapper<IList<CloudPermissionLevel>> p_SecurityMapper, IAldevelIndexableItemHelper p_AldevelIndexableItemHelper)
            : this(p_CompressedStreamHandler, p_PermissionsProvider, p_SecurityMapper, p_AldevelIndexableItemHelper, new AldevelSettings(new Aldevel.Framework.Utils.SettingsWrapper()))
        { }

        /// <summary>
        /// Every dependency is checked for null before any field is assigned.
        /// </summary>
        internal CloudIndexableDocumentFactory(ICompressedStreamHandler p_CompressedStreamHandler, IPermissionsProvider p_PermissionsProvider,
            ISecurityModelMapper<IList<CloudPermissionLevel>> p_SecurityMapper, IAldevelIndexableItemHelper p_AldevelIndexableItemHelper, IAldevelSettings p_AldevelSettings)
        {
            Precondition.NotNull(p_CompressedStreamHandler, () => p_CompressedStreamHandler);
            Precondition.NotNull(p_PermissionsProvider, () => p_PermissionsProvider);
            Precondition.NotNull(p_SecurityMapper, () => p_SecurityMapper);
            Precondition.NotNull(p_AldevelIndexableItemHelper, () => p_AldevelIndexableItemHelper);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            m_CompressedStreamHandler = p_CompressedStreamHandler;
            m_PermissionsProvider = p_PermissionsProvider;
            m_SecurityMapper = p_SecurityMapper;
            m_AldevelIndexableItemHelper = p_AldevelIndexableItemHelper;
            m_AldevelSettings = p_AldevelSettings;
        }

        /// <summary>
        /// Only forwards the call; the factory keeps no cache of its own.
        /// </summary>
        public void ClearIdentityExistenceCache()
        {
            m_PermissionsProvider.ClearIdentityExistenceCache();
        }
        
        /// <summary>
        /// Each call returns a fresh document, so nothing carries over between items.
        /// </summary>
        public ICloudIndexableDocument CreateCloudIndexableDocument(AldevelIndexableItem p_Document, AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap)
        {
            s_Logger.TraceEntering("CreateCloudIndexableDocument");
            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);

            var cloudDocument = new CloudIndexableDocument();
            FillCloudDocument(p_Document, cloudDocument, p_Configuration, p_AldevelFieldMap);

            s_Logger.TraceExiting("CreateCloudIndexableDocument");

            return cloudDocument;
        }

        private void FillCloudDocument(AldevelIndexableItem p_Document, CloudIndexableDocument p_CloudDocument, AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap)
        {
            s_Logger.TraceEntering("FillCloudDocument");

            p_CloudDocument.Id = p_Document.Id;
            p_CloudDocument.Title = p_Document.Title;
            // RetrievedDate and IndexedDate come from separate UtcNow reads. The invariant culture
            // keeps the slashes and colons of "yyyy/MM/dd HH:mm:ss" independent of the machine's
            // culture.
            p_CloudDocument.RetrievedDate = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            // ToUniversalTime treats an Unspecified DateTime as local time; Date below is the same
            // value in the same format.
            p_CloudDocument.ModifiedDate = p_Document.ModifiedDate.ToUniversalTime().ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            p_CloudDocument.IndexedDate = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            p_CloudDocument.Date = p_Document.ModifiedDate.ToUniversalTime().ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            p_CloudDocument.ClickableUri = p_Document.ClickableUri;
            p_CloudDocument.FileName = p_Document.FileName;
            p_CloudDocument.ParentId = p_Document.ParentId;
            // The printable URI reuses the clickable URI.
            p_CloudDocument.PrintableUri = p_Document.ClickableUri;

            // Permissions are filled last. Binary handling may set FileType after metadata has
            // been written.
            FillMetadataFields(p_Document, p_CloudDocument, p_Configuration, p_AldevelFieldMap);
            FillBinaryData(p_Document, p_CloudDocument);
            FillDocumentPermissions(p_Document, p_CloudDocument);

            s_Logger.TraceExiting("FillCloudDocument");
        }

        private void FillMetadataFields(AldevelIndexableItem p_Document, CloudIndexableDocument p_CloudDocument, AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap)
        {
            s_Logger.TraceEntering("FillMetadataFields");

            if (p_Document.Metadata != null)
            {
                // Seeds the lookup with keys already on the document. A metadata key "title" is
                // then written under an existing "Title", and among metadata "Author" followed by
                // "AUTHOR" both go to "Author".
                var documentKeys = new CaseInsensitiveDocumentKeys(p_CloudDocument.Keys);
                foreach (var metadataField in p_Document.Metadata)
                {
                    string caseInsensitiveKey = documentKeys.ReuseOrSetKey(metadataField.Key);
                    // The field-configuration lookup uses the metadata key as given, not the
                    // spelling reused for the document.
                    p_CloudDocument.SetProperty(caseInsensitiveKey, GetFieldValue(p_Configuration, p_AldevelFieldMap, metadataField.Key, metadataField.Value));
                }
            }

            s_Logger.TraceExiting("FillMetadataFields");
        }

        private object GetFieldValue(AldevelIndexConfiguration p_Configuration, IAldevelFieldMap p_AldevelFieldMap, string p_FieldName, object p_FieldValue)
        {
            s_Logger.TraceEntering("GetFieldValue");

            object retVal = p_FieldValue;
            // Null values and fields not configured as multi-valued pass through unchanged.
            if (retVal != null && IsMultiValueField(p_AldevelFieldMap, p_FieldName))
            {
                // The value is turned into a string and replaced by a string array. With separator
                // ";" the value "a;;b;" becomes ["a","b"], because empty entries are dropped.
                retVal = retVal.ToString().Split(new[] {p_Configuration.MultipleValueSeparator},
                    StringSplitOptions.RemoveEmptyEntries);
            }

            s_Logger.TraceExiting("GetFieldValue");

            return retVal;
        }

        private bool IsMultiValueField(IAldevelFieldMap p_AldevelFieldMap, string p_FieldName)
        {
            s_Logger.TraceEntering("IsMultiValueField");

            FieldConfiguration aldevelFieldConfiguration = p_AldevelFieldMap.GetAldevelFieldConfiguration(p_FieldName);
            // A field with no configuration counts as single-valued.
            bool retVal = aldevelFieldConfiguration != null && aldevelFieldConfiguration.IsMultiValue;

            s_Logger.TraceExiting("IsMultiValueField");

            return retVal;
        }

        private void FillBinaryData(AldevelIndexableItem p_Document, CloudIndexableDocument p_CloudDocument)
        {
            s_Logger.TraceEntering("FillBinaryData");

            // Null or empty content is never compressed and only gets a FileType. Non-empty
            // content gets one only when validation rejects it.
            if (p_Document.BinaryData != null && p_Document.BinaryData.Length > 0)
            {
                if (TryToSetCompressedRawBinaryData(p_Document, p_CloudDocument))
                {
                    // Both sizes record the uncompressed length, not the length of the gzip
                    // output.
                    p_CloudDocument.Size = p_Document.BinaryData.Length;
                    p_CloudDocument.OriginalSize = p_Document.BinaryData.Length;
                }
            }
            else
            {
                p_CloudDocument.FileType = GetFileType(p_Document);
            }


            s_Logger.TraceExiting("FillBinaryData");
        }

        private void FillDocumentPermissions(AldevelIndexableItem p_Document, CloudIndexableDocument p_CloudDocument)
        {
            s_Logger.TraceEntering("FillDocumentPermissions");

            // The item's permissions and the owner name from the helper produce a security model,
            // which the mapper converts to cloud permission levels.
            SecurityModel securityModel = m_PermissionsProvider.GetSecurityModel(p_Document.Permissions, m_AldevelIndexableItemHelper.GetOwnerName(p_Document));
            IEnumerable<CloudPermissionLevel> cloudPermissions = m_SecurityMapper.MapSecurities(securityModel);
            p_CloudDocument.Permissions = cloudPermissions;

            s_Logger.TraceExiting("FillDocumentPermissions");
        }

        private bool TryToSetCompressedRawBinaryData(AldevelIndexableItem p_OriginalItem, CloudIndexableDocument p_CloudDocument)
        {
            s_Logger.TraceEntering("TryToSetCompressedRawBinaryData");
            bool retVal = false;

            // The same stream feeds the image check and then compression, so the check must leave
            // it at position 0.
            using (var originalBinaryStream = new MemoryStream(p_OriginalItem.BinaryData))
            {
                if (IsBinaryDataValid(p_OriginalItem, originalBinaryStream, p_CloudDocument.DocumentId))
                {
                    // Compression runs only on accepted content and reads the stream from the
                    // start.
                    using (Stream compressedBinaryStream = m_CompressedStreamHandler.CompressStream(originalBinaryStream, CompressionMethod.Gzip))
                    {
                        p_CloudDocument.CompressedRawBinaryData = compressedBinaryStream.ConvertToArray();
                        retVal = true;
                    }
                }
                else
                {
                    // Rejected content is not compressed; the document gets a type label and Size
                    // stays unset.
                    p_CloudDocument.FileType = GetFileType(p_OriginalItem);
                    LogInvalidBinaryData(p_CloudDocument.DocumentId);
                }
            }

            s_Logger.TraceExiting("TryToSetCompressedRawBinaryData");

            return retVal;
        }

        private bool IsBinaryDataValid(AldevelIndexableItem p_Item, Stream p_Stream, string p_DocumentId)
        {
            bool retVal = true;

            // These four kinds are rejected whatever their size. Items that are none of these and
            // not images are always accepted.
            if (p_Item.IsAudio || p_Item.IsRssFeed || p_Item.IsVideo || p_Item.IsXml)
            {
                retVal = false;
            }
            else if (p_Item.IsImage)
            {
                // Images at or above the byte threshold are accepted without decoding; only
                // smaller ones are decoded to check their pixel size.
                retVal = p_Item.BinaryData.Length >= m_AldevelSettings.ImageDimensionValidationThreshold
                    || IsImageDimensionsValid(p_Stream, p_DocumentId);
            }

            return retVal;
        }

        private string GetFileType(AldevelIndexableItem p_Item)
        {
            // ContentType is the fallback. The flags are tested in order, so an item flagged both
            // audio and image is labelled "Audio".
            string retVal = p_Item.ContentType;
            if (p_Item.IsAudio)
            {
                retVal = "Audio";
            }
            else if (p_Item.IsImage)
            {
                retVal = "Image";
            }
            else if (p_Item.IsRssFeed)
            {
                retVal = "RssFeed";
            }
            else if (p_Item.IsVideo)
            {
                retVal = "Video";
            }
            else if (p_Item.IsXml)
            {
                retVal = "XML";
            }

            return retVal;
        }

        private bool IsImageDimensionsValid(Stream p_Stream, string p_DocumentId)
        {
            bool retVal = true;

            try
            {
                // Passing false for the last two arguments skips embedded color management and
                // full image-data validation, so only the header needs to parse for the size
                // check.
                using (Image image = Image.FromStream(p_Stream, false, false))
                {
                    p_Stream.Position = 0;
                    // Both sides must reach the minimum. With a minimum of 32, a 100x20 image is
                    // rejected.
                    retVal = image.Width >= m_AldevelSettings.MinimumImageDimensionToIndex
                             && image.Height >= m_AldevelSettings.MinimumImageDimensionToIndex;
                }
            }
            catch (ArgumentException e)
            {
                // Data that cannot be read as an image leaves retVal true, so it is still
                // compressed and indexed. Exceptions other than ArgumentException propagate.
                s_Logger.Warn($"An error has occurred while validating the image size of \"{p_DocumentId}\".", e);
            }
            finally
            {
                // Runs on both success and failure, so compression always starts at the first
                // byte.
                p_Stream.Position = 0;
            }

            return retVal;
        }

        private static void LogInvalidBinaryData(string p_DocumentId)
        {
            if (!s_InvalidBinaryDataLogged)
            {
                s_InvalidBinaryDataLogged = true;

                // The type named in the message is this factory class.
                s_Logger.Warn($"Some binary content will not be indexed because it is too small, add DEBUG logging level on \"{MethodBase.GetCurrentMethod().DeclaringType}\" for more details.");
            }

            // Written for every rejected document, including on the call that also writes the
            // warning.
            s_Logger.Debug($"The binary content of \"{p_DocumentId}\" is too small and won't be indexed.");
        }

        /// <summary>
        /// Maps any spelling of a key to the first spelling seen, so keys that differ only in case
        /// become a single key.
        /// </summary>
        private class CaseInsensitiveDocumentKeys
        {
            private readonly IDictionary<string, string> m_Keys;

            public CaseInsensitiveDocumentKeys(IEnumerable<string> p_Keys)
            {
                // ToDictionary throws ArgumentException if existing keys already contain two
                // spellings of the same key.
                m_Keys = p_Keys.ToDictionary(key => key, StringComparer.InvariantCultureIgnoreCase);
            }

            public string ReuseOrSetKey(string p_Key)
            {
                string retVal;
                // A known key returns its stored spelling. An unknown key is stored as given, so
                // later variants reuse it.
                if (!m_Keys.TryGetValue(p_Key, out retVal))
                {
                    retVal = p_Key;
                    m_Keys[p_Key] = p_Key;
                }

                return retVal;
            }
        }
    }
}
