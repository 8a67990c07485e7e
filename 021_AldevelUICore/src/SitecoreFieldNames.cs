/*
 * Field names used in lookups: four underscore-prefixed item fields plus the rendering's
 * Additional Parameters field, which contains spaces.
 */
namespace Aldevel.UI.Core
{
    public static class SitecoreFieldNames
    {
        #region Constants

        public const string ITEM_DATA_SOURCE = "_datasource";
        public const string ITEM_LANGUAGE = "_language";
        public const string ITEM_LATEST_VERSION = "_latestversion";
        public const string RENDERING_ADDITIONAL_PARAMETERS = "Additional Parameters";
        public const string TEMPLATE_ID = "_template";

        #endregion
    }
}
