/*
 * License button handler whose Url points to the purchase page, which the base class opens in a
 * new browser tab when the upgrade button is clicked.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Controls.Buttons
{
  public class UpgradeToEnterpriseVersionButtonClickHandler : BaseLicenseButtonClickHandler
  {
    protected override string Url
    {
      get
      {
        return "http://www.vendor.example/go?dest=sitecorebuy";
      }
    }

    public UpgradeToEnterpriseVersionButtonClickHandler() : this(new SitecoreContextWrapper())
    {
    }

    public UpgradeToEnterpriseVersionButtonClickHandler(ISitecoreContext p_Context) : base(p_Context)
    {
    }
  }
}
