/*
 * Holds shared control constants, such as the default Next button caption.
 */
namespace Aldevel.SearchProvider.Applications.Shell
{
    public static class ControlConstants
    {
        public const string DEFAULT_NEXT_BUTTON_CAPTION = "Next >";
    }
}
