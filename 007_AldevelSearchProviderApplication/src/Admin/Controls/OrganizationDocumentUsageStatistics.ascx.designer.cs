using System.Web.UI.WebControls;

namespace Aldevel.SearchProvider.Applications.Admin.Controls
{
   public partial class OrganizationDocumentUsageStatistics
   {
      protected PlaceHolder WarningPanel;

      protected Label WarningMessageLabel;

      protected PlaceHolder ErrorPanel;

      protected Label ErrorMessageLabel;

      protected Label NumberOfOrganizationDocumentsLabel;

      protected UsageValue OrganizationOverLimitUsage;

      protected Label MaximumNumberOfOrganizationDocumentsLabel;
   }
}
