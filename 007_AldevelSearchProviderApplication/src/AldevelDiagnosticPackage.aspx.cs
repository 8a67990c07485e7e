/*
 * Builds a diagnostic package of logs, a diagnostic page and configuration files and redirects the
 * browser to it. This happens on load for users who pass the base page's access check, or after a
 * posted username and password validate. Adding and building run in separate try blocks, so a
 * build is still attempted after adding fails. Each failure is logged with its exception, and a
 * short message pointing to the logs is written into the response.
 */
namespace Aldevel.SearchProvider.Applications
{
  using System;
  using System.Reflection;
  using Aldevel.Framework.Files;
  using Aldevel.Framework.Log;
  using Aldevel.Framework.Utils;
  using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage;
  using Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage.Logs;
  using Sitecore.Configuration;
  using Sitecore.IO;

  /// <summary>
  /// A web page that will output a new log file containing all the log entries from sitecore with the package information and diagnostic data.
  /// </summary>
  public partial class AldevelDiagnosticPackage : AldevelAdminPage
  {
    private const string EXCEPTION_WHILE_BUILDING_ERROR_MESSAGE = "An error occurred while building the diagnostic package.";
    private const string UNHANDLED_EXCEPTION_WHILE_BUILDING_ERROR_MESSAGE = "An unhandled error occurred while building the diagnostic package.";
    private const string EXCEPTION_WHILE_ADDING_ERROR_MESSAGE = "An error occurred while adding files to the diagnostic package.";
    private const string COULD_NOT_LOGIN_ERROR_MESSAGE = "Invalid username or password. Please try again.";
    private const string SEE_INTERNAL_LOGS_MESSAGE = "Please see internal logs.";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Resolved once per application domain from Sitecore's configured log folder to a physical
    /// path, and handed to the logs retriever by the default constructor.
    /// </summary>
    private static readonly string s_DefaultLogsDirectory = FileUtil.MapPath(Settings.LogFolder);

    private readonly IAldevelDiagnosticPackageBuilder m_AldevelDiagnosticPackageBuilder;
    private readonly ILogsRetriever m_LogsRetriever;
    private readonly IAuthenticationManager m_AuthenticationManager;

    public AldevelDiagnosticPackage()
      : this(new AldevelDiagnosticPackageBuilder(), new LogsRetriever(new DirectoryInfoWrapper(s_DefaultLogsDirectory)), new SitecoreContextWrapper(), new AuthenticationManagerWrapper())
    {
    }

    public AldevelDiagnosticPackage(
      IAldevelDiagnosticPackageBuilder p_AldevelDiagnosticPackageBuilder,
      ILogsRetriever p_LogsRetriever,
      ISitecoreContext p_SitecoreContext,
      IAuthenticationManager p_AuthenticationManager
    )
      : base(p_SitecoreContext)
    {
      m_AldevelDiagnosticPackageBuilder = p_AldevelDiagnosticPackageBuilder;
      m_LogsRetriever = p_LogsRetriever;
      m_AuthenticationManager = p_AuthenticationManager;
    }

    public void Page_Load(object p_Sender, EventArgs p_EventArgs)
    {
      // Passing true also admits the developer roles; users who fail the check get no package on
      // load.
      if (IsAllowed(true))
      {
        HandlePackageGeneration();
      }
    }

    private void HandlePackageGeneration()
    {
      var diagnosticFileFactory = new AldevelDiagnosticFileFactory();

      try
      {
        // If one Add call throws, the later ones are skipped and the build below still runs with
        // whatever was already added.
        m_AldevelDiagnosticPackageBuilder.AddLogs(m_LogsRetriever)
          .AddDiagnosticPage(diagnosticFileFactory)
          .AddShowConfigFile()
          .AddConnectionStringsConfigFile()
          .AddWebConfigFile()
          .AddSitecoreConfigFile()
          .AddLogsFromSelf();
      }
      catch (Exception e)
      {
        HandleException(EXCEPTION_WHILE_ADDING_ERROR_MESSAGE, e);
      }

      try
      {
        // Build returns the created file, and UnmapPath turns its physical full path into a
        // site-relative one the browser can request.
        var filePath = FileUtil.UnmapPath(m_AldevelDiagnosticPackageBuilder.Build().FullName);
        // Passing false means Response.End is not called, so no ThreadAbortException is raised for
        // the general catch below to report as a build failure; CompleteRequest then skips the
        // rest of the pipeline.
        Response.Redirect(filePath, false);
        this.Context.ApplicationInstance.CompleteRequest();
      }
      catch (CouldNotBuildDiagnosticPackageException e)
      {
        HandleException(EXCEPTION_WHILE_BUILDING_ERROR_MESSAGE, e);
      }
      catch (Exception e)
      {
        HandleException(UNHANDLED_EXCEPTION_WHILE_BUILDING_ERROR_MESSAGE, e);
      }
    }

    /// <summary>
    /// Only the message reaches the client, for example "An error occurred while adding files to
    /// the diagnostic package. Please see internal logs."; the exception goes to the log.
    /// </summary>
    private void HandleException(string p_ErrorMessage, Exception p_Exception)
    {
      s_Logger.Error(p_ErrorMessage, p_Exception);
      Response.Write(GetErrorMessageForClient(p_ErrorMessage));
    }

    private static string GetErrorMessageForClient(string p_ErrorMessage)
    {
      return string.Format("{0} {1}", p_ErrorMessage, SEE_INTERNAL_LOGS_MESSAGE);
    }

    protected void OnSubmitClick(object p_Sender, EventArgs p_EventArgs)
    {
      // A valid pair generates the package without the role check used on load.
      if (m_AuthenticationManager.ValidateCredentials(Request.Form["username"], Request.Form["password"]))
      {
        HandlePackageGeneration();
      }
      else
      {
        ErrorMessage.Text = COULD_NOT_LOGIN_ERROR_MESSAGE;
      }
    }
  }
}
