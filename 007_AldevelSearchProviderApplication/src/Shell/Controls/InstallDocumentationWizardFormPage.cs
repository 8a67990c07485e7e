namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  /// <summary>
  /// The install documentation wizard form page.
  /// </summary>
  public class InstallDocumentationWizardFormPage : AldevelWizardFormPage
  {
    /// <inheritdoc/>
    public override bool ShouldDisplayPage()
    {
      // This page is always shown, whatever is installed or configured.
      return true;
    }
  }
}
