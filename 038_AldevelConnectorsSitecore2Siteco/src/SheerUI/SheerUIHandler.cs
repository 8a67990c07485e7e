/*
 * Opens an item in the shell's Content Editor application, passing its ID, language and version as
 * URL parameters. Security checks are disabled while this runs.
 */
using Sitecore;
using Sitecore.Data;
using Sitecore.SecurityModel;
using Sitecore.Text;
using Sitecore.Web;
using Sitecore.Shell.Framework;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.SheerUI
{
    public class SheerUIHandler
    {
        public void OpenItem(string p_ItemID, string p_Language, string p_Version)
        {
            SitecoreAssert.NotEmpty(p_ItemID);
            SitecoreAssert.NotEmpty(p_Language);
            SitecoreAssert.NotEmpty(p_Version);

            UrlString sheerGetParams;

            using (new SecurityDisabler())
            {
                sheerGetParams = new UrlString();

                sheerGetParams.Add("id", p_ItemID);
                // The same item ID is passed as both "id" and "fo".
                sheerGetParams.Add("fo", p_ItemID);
                sheerGetParams.Add("la", p_Language);
                sheerGetParams.Add("vs", p_Version);

                // Sets the active site to "shell" first, so the application is launched in the
                // shell site's context.
                Context.SetActiveSite("shell");
 
                Sitecore.Shell.Framework.Windows.RunApplication("Content Editor", sheerGetParams.ToString());
            }
        }
    }
}
