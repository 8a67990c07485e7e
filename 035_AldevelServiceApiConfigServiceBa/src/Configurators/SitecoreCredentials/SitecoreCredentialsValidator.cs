/*
 * Accepts credentials only when both the username and the password are non-empty. Validate throws
 * InvalidApiModelException otherwise. EnsureIsValid instead returns a new object that either
 * copies both fields or holds two empty strings, never one field without the other.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials
{
  [ExcludeFromCodeCoverage]
  internal class SitecoreCredentialsValidator : IModelValidator<SitecoreCredentialsConfigurationValues>
  {
    #region Implementation of IModelValidator<in SitecoreCredentialsConfigurationValues>

    public void Validate(SitecoreCredentialsConfigurationValues p_Model)
    {
      if ((p_Model == null) || !AreCredentialsValid(p_Model))
      {
        throw new InvalidApiModelException("The provided Sitecore credentials are invalid.");
      }
    }

    public SitecoreCredentialsConfigurationValues EnsureIsValid(SitecoreCredentialsConfigurationValues p_Model)
    {
      var configValues = new SitecoreCredentialsConfigurationValues
                           {
                             Username = string.Empty,
                             Password = string.Empty
                           };

      if ((p_Model != null) && AreCredentialsValid(p_Model))
      {
        configValues.Username = p_Model.Username;
        configValues.Password = p_Model.Password;
      }

      return configValues;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Whitespace-only values count as present, since only null and empty strings are rejected.
    /// </summary>
    private bool AreCredentialsValid(SitecoreCredentialsConfigurationValues p_Model)
    {
      return !string.IsNullOrEmpty(p_Model.Username) && !string.IsNullOrEmpty(p_Model.Password);
    }

    #endregion
  }
}
