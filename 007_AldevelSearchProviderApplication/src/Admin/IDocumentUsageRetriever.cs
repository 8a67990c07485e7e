namespace Aldevel.SearchProvider.Applications.Admin
{
   /// <summary>
   /// Lets the admin pages obtain document usage without depending on the licence manager or
   /// CloudPlatform client directly.
   /// </summary>
   public interface IDocumentUsageRetriever
   {
      /// <summary>
      /// Gets the usage about the number of documents in the organization.
      /// </summary>
      /// <returns>A <see cref="DiagnosticPackage.AldevelDiagnosticPageInfo.DocumentUsageViewModel"/> containing information.</returns>
      DiagnosticPackage.AldevelDiagnosticPageInfo.DocumentUsageViewModel GetDocumentUsage();
   }
}
