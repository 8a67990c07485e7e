/*
 * Wizard state whose server properties are set using an ASP.NET StateBag.
 */
namespace Aldevel.SearchProvider.Applications.States
{
    using System.Web.UI;

    public interface IWizardState
    {
        void SetServerProperties(StateBag p_StateBag);
    }
}
