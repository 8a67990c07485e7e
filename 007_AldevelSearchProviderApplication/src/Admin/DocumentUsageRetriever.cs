using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.SearchProvider.Applications.Admin
{
   /// <summary>
   /// Combines the licence document limit with the live document count reported by the
   /// CloudPlatform client.
   /// </summary>
   public class DocumentUsageRetriever : IDocumentUsageRetriever
   {
      /// <summary>
      /// The CloudPlatform client.
      /// </summary>
      private readonly ICloudPlatformClient m_CloudPlatformClient;

      /// <summary>
      /// The license manager.
      /// </summary>
      private readonly ILicenseManager m_LicenseManager;

      /// <summary>
      /// Initializes a new instance of the <see cref="DocumentUsageRetriever"/> class.
      /// </summary>
      /// <param name="p_CloudPlatformClient">The CloudPlatform client.</param>
      public DocumentUsageRetriever(ICloudPlatformClient p_CloudPlatformClient) : this(p_CloudPlatformClient, LicenseManagerSingleton.LicenseManager)
      {
      }

      /// <summary>
      /// Both dependencies are checked once here, so GetDocumentUsage can use them without null
      /// checks.
      /// </summary>
      internal DocumentUsageRetriever(ICloudPlatformClient p_CloudPlatformClient, ILicenseManager p_LicenseManager)
      {
         Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
         Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

         m_CloudPlatformClient = p_CloudPlatformClient;
         m_LicenseManager = p_LicenseManager;
      }

      /// <summary>
      /// Gets the usage about the number of documents in the organization.
      /// </summary>
      /// <returns>A <see cref="DiagnosticPackage.AldevelDiagnosticPageInfo.DocumentUsageViewModel"/> containing information.</returns>
      public DiagnosticPackage.AldevelDiagnosticPageInfo.DocumentUsageViewModel GetDocumentUsage()
      {
         // A fresh view model on every call; nothing is cached, so each call queries the licence
         // and the cloud count again.
         DiagnosticPackage.AldevelDiagnosticPageInfo.DocumentUsageViewModel documentUsageViewModel = new DiagnosticPackage.AldevelDiagnosticPageInfo.DocumentUsageViewModel();

         License licenseInformation = m_LicenseManager.GetLicenseInformation();
         // The limit comes from the licence, while the count below comes from the cloud
         // organization, so the two can disagree.
         documentUsageViewModel.MaximumNumberOfOrganizationDocuments = licenseInformation.NumberOfDocumentsLimit;
         documentUsageViewModel.NumberOfOrganizationDocuments = m_CloudPlatformClient.GetDocumentCount();

         return documentUsageViewModel;
      }
   }
}
