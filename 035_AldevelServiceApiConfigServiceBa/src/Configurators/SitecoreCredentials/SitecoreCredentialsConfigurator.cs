/*
 * Reads, checks and writes the instance credentials. Write first adds the default domain to a bare
 * username, then checks that both fields are present, then tests the credentials with the
 * credential validator. Only after all of these pass does it return a handle whose Apply updates
 * the file. Read normalizes whatever the file holds, so missing or partial credentials come back
 * as two empty strings.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Configuration;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.Framework.Security;
using Aldevel.Service.Api.Framework.Security.Exceptions;
using Aldevel.Service.Api.Framework.Security.Models;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials
{
  [ExcludeFromCodeCoverage]
  internal class SitecoreCredentialsConfigurator : ISitecoreCredentialsConfigurator
  {
    #region Members

    /// <summary>
    /// The separator is a single backslash. A username that contains it anywhere counts as already
    /// domain-qualified.
    /// </summary>
    private const string DOMAIN_USERNAME_SEPARATOR = "\\";
    private const string DEFAULT_DOMAIN_NAME = "sitecore";

    private readonly IModelValidator<SitecoreCredentialsConfigurationValues> m_ModelValidator;
    private readonly ICredentialsValidator m_CredentialsValidator;
    private readonly IConfigurationFileHandler<SitecoreCredentialsConfigurationValues> m_ConfigurationFileHandler;

    #endregion

    #region Constructors

    /// <summary>
    /// All three dependencies must be non-null.
    /// </summary>
    internal SitecoreCredentialsConfigurator(IModelValidator<SitecoreCredentialsConfigurationValues> p_ModelValidator,
                                             ICredentialsValidator p_CredentialsValidator,
                                             IConfigurationFileHandler<SitecoreCredentialsConfigurationValues> p_ConfigurationFileHandler)
    {
      Precondition.NotNull(p_ModelValidator, () => () => p_ModelValidator);
      Precondition.NotNull(p_ConfigurationFileHandler, () => () => p_ConfigurationFileHandler);
      Precondition.NotNull(p_CredentialsValidator, () => () => p_CredentialsValidator);

      m_ModelValidator = p_ModelValidator;
      m_CredentialsValidator = p_CredentialsValidator;
      m_ConfigurationFileHandler = p_ConfigurationFileHandler;
    }

    #endregion

    #region Implementation of ISitecoreCredentialsConfigurator

    /// <summary>
    /// Returns false only for InvalidCredentialsException; any other exception from the validator
    /// propagates. It qualifies the username first, which changes the object that was passed in.
    /// </summary>
    public bool ValidateCredentials(SitecoreCredentialsConfigurationValues p_SitecoreCredentials)
    {
      var updatedSitecoreCredentials = EnsureUsernameContainsDomain(p_SitecoreCredentials);
      var credentials = new Credentials(updatedSitecoreCredentials.Username, updatedSitecoreCredentials.Password);

      try
      {
        m_CredentialsValidator.Validate(credentials);
        return true;
      }
      catch (InvalidCredentialsException)
      {
        return false;
      }
    }

    #endregion

    #region Implementation of IConfigurationReader<out SitecoreCredentialsConfigurationValues>

    public SitecoreCredentialsConfigurationValues Read()
    {
      var rawInstanceCredentials = m_ConfigurationFileHandler.ReadConfigurationFile();

      // If either field is empty in the file, both come back empty, because EnsureIsValid keeps
      // the pair only when both are present.
      return m_ModelValidator.EnsureIsValid(rawInstanceCredentials);
    }

    #endregion

    #region Implementation of IConfigurationWriter<in SitecoreCredentialsConfigurationValues>

    public IConfiguratorHandle Write(SitecoreCredentialsConfigurationValues p_ConfigurationValues)
    {
      // This changes p_ConfigurationValues in place, so the caller's object ends up holding the
      // qualified username.
      var credentialsValues = EnsureUsernameContainsDomain(p_ConfigurationValues);

      m_ModelValidator.Validate(credentialsValues);

      // ValidateCredentials qualifies the username again, but it now contains the separator, so
      // nothing changes. A failure becomes an HTTP 400 with the code INVALID_CREDENTIALS.
      if (!ValidateCredentials(credentialsValues))
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest,
                                    "INVALID_CREDENTIALS",
                                    $"The provided credentials with username '{credentialsValues.Username}' are invalid. Make sure the domain and username are correct and use the domain\\username format.");
      }

      // The qualified username, not the one the caller passed, is what gets written.
      return new DelegateConfiguratorHandle(() =>
                                              {
                                                m_ConfigurationFileHandler.UpdateConfigurationFile(credentialsValues);
                                              });
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Example: username editor becomes sitecore\editor, while domain\editor is left as it is. An
    /// empty or null username is also left unchanged, and a null model returns null.
    /// </summary>
    private SitecoreCredentialsConfigurationValues EnsureUsernameContainsDomain(SitecoreCredentialsConfigurationValues p_ConfigurationValues)
    {
      var configurationValues = p_ConfigurationValues;

      if ((configurationValues != null) &&
          !string.IsNullOrEmpty(configurationValues.Username) &&
          !configurationValues.Username.Contains(DOMAIN_USERNAME_SEPARATOR))
      {
        configurationValues.Username = $"{DEFAULT_DOMAIN_NAME}{DOMAIN_USERNAME_SEPARATOR}{configurationValues.Username}";
      }

      return configurationValues;
    }

    #endregion
  }
}
