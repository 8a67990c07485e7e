/*
 * Constant keys for client pipeline parameters. REFERENCE_ID has the same value as
 * EditDataSourceAction.s_ReferenceIdParameter.
 */
namespace Aldevel.UI.Components.ExperienceEditor
{
    public static class AldevelClientParametersConstants
    {
        public const string DATA_SOURCE = "datasource";
        public const string DEVICE_ID = "deviceId";
        public const string FIELDS = "fields";
        public const string HANDLE_NAME = "handleName";
        public const string HIDE_SECTIONS = "hideSections";
        public const string REFERENCE_ID = "referenceId";
        public const string SELECTED_INDEX = "selectedIndex";
        public const string TITLE = "title";
        public const string WARNING_TEXT = "warningtext";
    }
}
