/*
 * License button handler whose Url points to the free-license page, which the base class opens in
 * a new browser tab.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Controls.Buttons
{
  public class GetLicenseButtonClickHandler : BaseLicenseButtonClickHandler
  {
    protected override string Url
    {
      get
      {
        return "http://www.vendor.example/go?dest=sitecorefree";
      }
    }

    public GetLicenseButtonClickHandler() : this(new SitecoreContextWrapper())
    {
    }

    public GetLicenseButtonClickHandler(ISitecoreContext p_Context) : base(p_Context)
    {
    }
  }
}
