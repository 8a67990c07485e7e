/*
 * A form that uploads a certificate and imports it into the Root store, using administrator
 * credentials and the private-key password entered on the page. On each load the field errors are
 * hidden, and a warning is shown unless the request uses HTTPS. On a real postback that is not a
 * client event, the fields are read and validated, and the import runs only if all four are valid.
 * Each validation or import failure is shown on the literal of the field it concerns.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Utils;
using Sitecore;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using SecurityException = Aldevel.Framework.Exceptions.SecurityException;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UploadAdminServiceCertificateForm : BaseForm
  {
    private string m_CertificatePrivateKeyPassword;
    private string m_AdministratorDomain;
    private string m_AdministratorUsername;
    private string m_AdministratorPassword;
    private System.Web.HttpPostedFile m_UploadedCertificate;

    protected Edit CertificatePrivateKeyPasswordEdit;
    protected Edit AdministratorUsernameEdit;
    protected Edit AdministratorPasswordEdit;
    protected Literal CertificateErrorMessageLiteral;
    protected Literal CertificatePrivateKeyPasswordErrorMessageLiteral;
    protected Literal AdministratorUsernameErrorMessageLiteral;
    protected Literal AdministratorPasswordErrorMessageLiteral;
    protected Literal UnsecurePageWarningMessageLiteral;
    
    protected override void OnLoad(EventArgs p_Args)
    {
      HideErrorMessages();
      ValidateIsPageSecure();

      // Validation and import run only for a full page postback, such as the form submit that
      // carries the file. A Sheer client event or the first GET does neither.
      if (!Context.ClientPage.IsEvent && Context.ClientPage.Page.IsPostBack && ReadAndValidateFormValues())
      {
        ImportCertificate();
      }

      base.OnLoad(p_Args);
    }

    private void HideErrorMessages()
    {
      CertificateErrorMessageLiteral.Visible = false;
      CertificatePrivateKeyPasswordErrorMessageLiteral.Visible = false;
      AdministratorUsernameErrorMessageLiteral.Visible = false;
      AdministratorPasswordErrorMessageLiteral.Visible = false;
    }

    private void ValidateIsPageSecure()
    {
      // The warning literal is visible whenever the request scheme is not HTTPS, compared ignoring
      // case.
      UnsecurePageWarningMessageLiteral.Visible = !StringUtilities.EqualsIgnoreCase(Context.ClientPage.Request.Url.Scheme, Uri.UriSchemeHttps);
    }

    /// <summary>
    /// Every field is checked before the result is combined, so all the error literals are updated
    /// in one pass rather than stopping at the first problem.
    /// </summary>
    private bool ReadAndValidateFormValues()
    {
      m_UploadedCertificate = GetCertificate();
      m_CertificatePrivateKeyPassword = CertificatePrivateKeyPasswordEdit.Value;
      // The trimmed value is only used for the empty check. When it is non-empty,
      // GetDomainAndUsername re-reads the untrimmed edit value and overwrites this field.
      m_AdministratorUsername = AdministratorUsernameEdit.Value.Trim();
      m_AdministratorPassword = AdministratorPasswordEdit.Value;

      bool certificateIsValid = (m_UploadedCertificate != null);
      bool certificatePrivateKeyPasswordIsValid = !string.IsNullOrEmpty(m_CertificatePrivateKeyPassword);
      bool administratorUsernameIsValid = !string.IsNullOrEmpty(m_AdministratorUsername);
      bool administratorPasswordIsValid = !string.IsNullOrEmpty(m_AdministratorPassword);

      CertificateErrorMessageLiteral.Visible = !certificateIsValid;
      CertificatePrivateKeyPasswordErrorMessageLiteral.Visible = !certificatePrivateKeyPasswordIsValid;

      if (administratorUsernameIsValid)
      {
        try
        {
          // Splits the typed account into a domain and a username. A FormatException is routed
          // through DisplayErrorMessage to the username literal and marks the username invalid.
          CredentialsUtilities.GetDomainAndUsername(AdministratorUsernameEdit.Value, out m_AdministratorDomain, out m_AdministratorUsername);
        }
        catch (FormatException exception)
        {
          DisplayErrorMessage(exception);
          administratorUsernameIsValid = false;
        }
      }
      else
      {
        AdministratorUsernameErrorMessageLiteral.Visible = true;
      }

      AdministratorPasswordErrorMessageLiteral.Visible = !administratorPasswordIsValid;

      return certificateIsValid && 
             certificatePrivateKeyPasswordIsValid && 
             administratorUsernameIsValid && 
             administratorPasswordIsValid;
    }

    /// <summary>
    /// Only the first file in the request is considered. It counts as present only when it has a
    /// non-empty file name and a content length above zero, and otherwise null is returned.
    /// </summary>
    private System.Web.HttpPostedFile GetCertificate()
    {
      System.Web.HttpPostedFile postedCertificate = null;
      System.Web.HttpFileCollection httpPostedFiles = Context.ClientPage.Request.Files;
      if (httpPostedFiles.Count > 0)
      {
        string fileKey = httpPostedFiles.AllKeys.First();
        System.Web.HttpPostedFile uploadedCertificate = httpPostedFiles[fileKey];
        if (!string.IsNullOrEmpty(uploadedCertificate.FileName) && uploadedCertificate.ContentLength > 0)
        {
          postedCertificate = uploadedCertificate;
        }
      }

      return postedCertificate;
    }

    private void ImportCertificate()
    {
      try
      {
        // Only this import's SecurityException is caught and shown. Any other exception type
        // leaves this method.
        CertificateUtilities.ImportCertificate(m_UploadedCertificate.InputStream,
                                               StoreName.Root, 
                                               m_CertificatePrivateKeyPassword, 
                                               m_AdministratorDomain, 
                                               m_AdministratorUsername, 
                                               m_AdministratorPassword);
      }
      catch (SecurityException exception)
      {
        DisplayErrorMessage(exception);
      }
    }

    /// <summary>
    /// Picks the literal by exception type. PrivateKeyException goes to the private-key password
    /// field, IdentityException and FormatException go to the username field, and anything else
    /// goes to the certificate field. The text shows all the messages and the tooltip shows the
    /// full exception text.
    /// </summary>
    private void DisplayErrorMessage(Exception p_Exception)
    {
      Literal errorMessageLiteral = null;
      if (p_Exception is PrivateKeyException)
      {
        errorMessageLiteral = CertificatePrivateKeyPasswordErrorMessageLiteral;
      }
      else if (p_Exception is IdentityException || p_Exception is FormatException)
      {
        errorMessageLiteral = AdministratorUsernameErrorMessageLiteral;
      }
      else
      {
        errorMessageLiteral = CertificateErrorMessageLiteral;
      }

      errorMessageLiteral.Text = ExceptionUtilities.GetAllMessages(p_Exception);
      errorMessageLiteral.ToolTip = p_Exception.ToString();
      errorMessageLiteral.Visible = true;
    }
  }
}
