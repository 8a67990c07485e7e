/*
 * Holds fixed item and field IDs plus the license file name. It also builds the absolute license
 * file path that the reader and writer classes use by default.
 */
using System;
using System.IO;
using Sitecore.Configuration;

namespace Aldevel.SearchProvider.Licensing.Utilities
{
    public static class LicenseConstants
    {
        #region Id

        /// <summary>
        /// Item and field IDs as braced GUID strings; the path logic below does not use them.
        /// </summary>
        public const string ANALYTICS_SECTION_ID = "{6427C86C-C265-4756-A333-DCB80BB79966}";
        public const string AUTOMATIC_BOOSTING_FIELD_ID = "{BE82A28A-A326-46F3-90FC-7F54FB8C385C}";
        public const string HIVE_AUTOMATIC_BOOSTING_FIELD_ID = "{ECBDA518-938A-46F5-BCF4-D6938149603B}";
        public const string BOOST_EXPRESSION_RULES_FIELD_ID = "{140DD23C-6337-4723-A87E-BE5A1CFC8F53}";
        public const string HIVE_BOOST_EXPRESSION_RULES_FIELD_ID = "{55338B23-D40F-42C5-8937-FAC155DACBFE}";
        public const string HIVE_BOOST_EXPRESSION_RULES_QUERY_RANKING_SECTION_ID = "{A5BFE27C-4C20-4B60-8DA2-4C79B63B3E95}";
        public const string EXTERNAL_CONTENT_SECTION_ID = "{1BBC7296-C7A4-423B-BE05-F695F3F6FE8E}";
        public const string EXTERNAL_CONTENT_COLLECTIONS_FIELD_ID = "{58A29B69-C95E-446F-8829-104C46117B70}";
        public const string HIVE_EXTERNAL_CONTENT_SECTION_ID = "{06FD8CDB-E4BE-4A53-A9BC-6D7568EF9C7A}";
        public const string HIVE_EXTERNAL_CONTENT_COLLECTIONS_FIELD_ID = "{AD780629-EA39-4EA3-BFEE-F98637B5F737}";
        public const string TAB_EXTERNAL_CONTENT_SECTION_ID = "{FF4B0C95-088D-40E4-B9DA-DB4E28A7DB97}";
        public const string TAB_EXTERNAL_CONTENT_COLLECTIONS_FIELD_ID = "{0E26EFC5-CA6B-478D-893B-AD8FB3BABF16}";
        public const string FILTER_EXPRESSION_RULES_FIELD_ID = "{1EAABFEA-6010-41D2-8F6C-BE5C32AEE663}";
        public const string HIVE_FILTER_EXPRESSION_RULES_FIELD_ID = "{4EAA4851-DDE1-47A5-A13D-B433533FF78A}";
        public const string HIVE_FILTER_EXPRESSION_RULES_QUERY_FILTER_SECTION_ID = "{D3642011-EB56-49E6-BE7D-F470499613F6}";
        /// <summary>
        /// File name that GetLicenseFilePath appends to the data folder.
        /// </summary>
        public const string LICENSE_FILE_NAME = "coveolicense.xml";
        public const string RESULTS_SCOPE_SECTION_ID = "{555DEF25-D7D3-4460-8912-5C6815AA1B39}";
        public const string SITECORE_ANALYTICS_FIELD_ID = "{2F5EF5F2-5B9A-4CE3-9596-3D7654203648}";
        public const string SITECORE_ANALYTICS_REST_URI_FIELD_ID = "{EE9D7657-A183-470A-A92E-6D59DCCA61BB}";
        public const string SITECORE_CONNECTOR_NAME = "SITECORE";
        public const string TABS_RESULTS_SCOPE_SECTION_ID = "{4F0720DE-BC64-4199-844E-085871A68DE9}";
        public const string REST_CONFIGURATION_SECTION_ID = "{E4FB733C-ED68-4732-B66C-1FA811500F25}";
        #endregion

        public static string GetLicenseFilePath( )
        {
            // Leading separators are trimmed because Path.Combine returns its second argument
            // unchanged when that argument is rooted. Without the trim, a data folder such as
            // /App_Data would drop the application base directory. A folder with a drive letter
            // stays rooted and is used as given.
            var dataFolderMinusTrailingSlash = Settings.DataFolder.TrimStart( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.PathSeparator );

            // Example: base directory C:\site\ and data folder /App_Data give C:\site\App_Data\
            // followed by the license file name.
            var licenseFilePath = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, Path.Combine(dataFolderMinusTrailingSlash, LICENSE_FILE_NAME ));

            return licenseFilePath;
        }
    }
}
