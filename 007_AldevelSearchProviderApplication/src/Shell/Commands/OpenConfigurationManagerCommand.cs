/*
 * Shell command that opens the command center's cloud organization page. The base class navigates
 * to the path from GetPageUrl, using the given or default Sitecore context.
 */
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
   public class OpenConfigurationManagerCommand : OpenPageCommand
   {
      public OpenConfigurationManagerCommand() : this(new SitecoreContextWrapper())
      {
      }

      public OpenConfigurationManagerCommand(ISitecoreContext p_SitecoreContext) : base(p_SitecoreContext)
      {
      }


      protected override string GetPageUrl()
      {
         return "/aldevel/command-center/index.html#cloud-organization/";
      }
   }
}
