/*
 * Builds the list of nineteen standard cloud platform fields as FieldConfig objects. Each field is
 * mapped to the same name on both the Sitecore and Aldevel sides. A fresh list is made on each
 * call, so a caller may change it without affecting later calls.
 */
using System.Collections.Generic;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.AbstractLayer.FieldManagement
{
    public static class DefaultFieldsCloudPlatform
    {
        public static IEnumerable<FieldConfig> GetFieldsList()
        {
            // Only date and indexeddate are dates and only size is an integer; all the others are
            // strings, including isattachment.
            return new List<FieldConfig>
            {
                CreateFieldConfig("attachmentparentid", FieldType.STRING),
                CreateFieldConfig("author", FieldType.STRING),
                CreateFieldConfig("clickableuri", FieldType.STRING),
                CreateFieldConfig("concepts", FieldType.STRING),
                CreateFieldConfig("date", FieldType.DATE),
                CreateFieldConfig("filetype", FieldType.STRING),
                CreateFieldConfig("indexeddate", FieldType.DATE),
                CreateFieldConfig("isattachment", FieldType.STRING),
                CreateFieldConfig("language", FieldType.STRING),
                CreateFieldConfig("printableuri", FieldType.STRING),
                CreateFieldConfig("rowid", FieldType.STRING),
                CreateFieldConfig("size", FieldType.INT),
                CreateFieldConfig("source", FieldType.STRING),
                CreateFieldConfig("title", FieldType.STRING),
                CreateFieldConfig("topparent", FieldType.STRING),
                CreateFieldConfig("topparentid", FieldType.STRING),
                CreateFieldConfig("transactionid", FieldType.STRING),
                CreateFieldConfig("uri", FieldType.STRING),
                CreateFieldConfig("urihash", FieldType.STRING)
            };
        }

        /// <summary>
        /// Every entry gets identical flags: not source specific, included in results and field
        /// queries, and marked as a system field. Only the name and type vary.
        /// </summary>
        private static FieldConfig CreateFieldConfig(string p_FieldName, FieldType p_FieldType)
        {
            return new FieldConfig
            {
                SitecoreFieldName = p_FieldName,
                AldevelFieldName = p_FieldName,
                FieldType = p_FieldType,
                IsSourceSpecific = false,
                IncludeInResults = true,
                IncludeForFieldQueries = true,
                IsAldevelSystemField = true
            };
        }
    }
}
