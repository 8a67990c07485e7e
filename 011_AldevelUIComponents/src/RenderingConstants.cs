/*
 * Shared string constants for rendering: partial view paths under the root view folder, rendering
 * IDs as braced GUID strings, and validator names. As const values they are copied into calling
 * assemblies at compile time, so a change reaches those assemblies only after they are rebuilt.
 */
namespace Aldevel.UI.Components
{
  public static class Partials
  {
    #region Variables

    /// <summary>
    /// Application-relative view paths; each partial sits in the Partials folder under
    /// ROOT_ALDEVEL_UI_PATH, written out in full rather than built from that constant.
    /// </summary>
    public const string COMPONENT_ERROR = "~/Views/Aldevel Hive/Partials/Component Error.cshtml";

    public const string EDIT_TITLE = "~/Views/Aldevel Hive/Partials/Edit Title.cshtml";

    public const string EDIT_TITLE_INLINE = "~/Views/Aldevel Hive/Partials/Edit Title Inline.cshtml";

    public const string DEBUG_INFORMATION = "~/Views/Aldevel Hive/Partials/Debug Information.cshtml";

    public const string ROOT_ALDEVEL_UI_PATH = "~/Views/Aldevel Hive";
    public const string TOOLTIP = "~/Views/Aldevel Hive/Partials/Tooltip.cshtml";

    #endregion Variables
  }

  public static class RenderingIDs
  {
    #region Variables

    public const string ANALYTICS = "{27828693-0ED0-4D39-A30F-C4DECE0A1A0E}";

    public const string AUTOMATIC_BOOSTING = "{54489CC0-A9A6-41F4-93D2-5C410A632747}";

    public const string ALDEVEL_FOR_SITECORE_ANALYTICS = "{104B30A5-499C-4AF0-A670-8287E78107DD}";

    public const string ALDEVEL_SEARCH_RESOURCES = "{41C7C6DD-C132-44BD-890A-B035056BC054}";

    public const string EXTERNAL_CONTENT = "{FB8181C3-5A7A-48CD-A7FE-9C91DD09452F}";

    public const string QUERY_FILTER = "{213395F2-2A8B-472C-A1FA-7E9A34BE512F}";

    public const string QUERY_RANKING = "{4FC2DF1E-F35B-4AC5-ACD2-1494B0415F02}";

    public const string SITECORE_INSTANCE_FILTER = "{B7D97D40-5C22-4FF4-A6DF-9F288DE15123}";

    #endregion Variables
  }

  public static class Validators
  {
    #region Constants

    /// <summary>
    /// Validator names, given as readable phrases.
    /// </summary>
    public const string RESOURCES_ARE_INCLUDED = "Validate Resources Are Included";
    public const string SCRIPTS_ARE_LOADED = "Validate Scripts Are Loaded";

    #endregion Constants
  }
}
