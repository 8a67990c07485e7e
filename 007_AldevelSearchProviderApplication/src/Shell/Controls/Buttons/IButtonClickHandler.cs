/*
 * Lets a control react to a button click through one parameterless method.
 */
namespace Aldevel.SearchProvider.Applications.Shell.Controls.Buttons
{
    public interface IButtonClickHandler
    {
        void HandleButtonClick();
    }
}
