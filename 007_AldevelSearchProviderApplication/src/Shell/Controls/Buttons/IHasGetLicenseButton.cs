/*
 * Marks something that responds when its get-license button is clicked.
 */
namespace Aldevel.SearchProvider.Applications.Shell.Controls.Buttons
{
    using System.Web.UI.WebControls;

    public interface IHasGetLicenseButton
    {
        void OnGetLicenseButtonClick();
    }
}
