namespace Aldevel.SearchProvider.Applications
{
  public partial class AldevelDiagnosticPackage
  {
    protected global::System.Web.UI.HtmlControls.HtmlForm credentials;

    protected global::System.Web.UI.WebControls.Label ErrorMessage;
  }
}
