/*
 * Checks that an instance may be activated, turning each failure into a
 * CouldNotActivateInstanceException that carries an activation error code. Validate first hands
 * the organization and document options values to the cloud license validator and translates its
 * exceptions. It then requires Sitecore credentials unless source creation is turned off in the
 * organization values. Each check calls its reader's Read, so the organization reader is called
 * twice per Validate and no values are kept between calls.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    internal class ActivateInstanceValidator : IActivateInstanceValidator
    {
        private readonly IConfigurationReader<OrganizationConfigurationValues> m_OrganizationConfigurationReader;
        private readonly IConfigurationReader<SitecoreCredentialsConfigurationValues> m_SitecoreCredentialsConfigurationReader;
        private readonly IConfigurationReader<DocumentOptionsConfigurationValues> m_DocumentOptionsConfigurationValuesReader;
        private readonly ICloudLicenseValidator m_CloudLicenseValidator;

        internal ActivateInstanceValidator(
            IConfigurationReader<OrganizationConfigurationValues> p_OrganizationConfigurationReader, 
            IConfigurationReader<SitecoreCredentialsConfigurationValues> p_SitecoreCredentialsConfigurationReader, 
            IConfigurationReader<DocumentOptionsConfigurationValues> p_DocumentOptionsConfigurationValuesReader, 
            ICloudLicenseValidator p_CloudLicenseValidator)
        {
            Precondition.NotNull(p_OrganizationConfigurationReader, () => p_OrganizationConfigurationReader);
            Precondition.NotNull(p_SitecoreCredentialsConfigurationReader, () => p_SitecoreCredentialsConfigurationReader);
            Precondition.NotNull(p_DocumentOptionsConfigurationValuesReader, () => p_DocumentOptionsConfigurationValuesReader);
            Precondition.NotNull(p_CloudLicenseValidator, () => p_CloudLicenseValidator);

            m_OrganizationConfigurationReader = p_OrganizationConfigurationReader;
            m_SitecoreCredentialsConfigurationReader = p_SitecoreCredentialsConfigurationReader;
            m_DocumentOptionsConfigurationValuesReader = p_DocumentOptionsConfigurationValuesReader;
            m_CloudLicenseValidator = p_CloudLicenseValidator;
        }

        public void Validate()
        {
            // Organization runs first, so a missing or rejected organization is reported before
            // any credential problem; the first check that throws stops the rest.
            ValidateOrganization();
            ValidateSitecoreCredentials();
        }

        private void ValidateOrganization()
        {
            try
            {
                // Both readers are read here and passed to the license validator, whose exceptions
                // are translated by the catch blocks below.
                m_CloudLicenseValidator.Validate(m_OrganizationConfigurationReader.Read(), m_DocumentOptionsConfigurationValuesReader.Read());
            }
            catch (OrganizationNotConfiguredException)
            {
                throw new CouldNotActivateInstanceException(ApiErrorCodes.Activation.MISSING_ORGANIZATION_INFORMATION, "You must configure the organization ID and API key before activating the instance.");
            }
            catch (InvalidOrganizationTypeException exception)
            {
                throw new CouldNotActivateInstanceException(ApiErrorCodes.Activation.INVALID_ORGANIZATION_TYPE, exception.Message);
            }
            catch (Exception exception)
            {
                // Any other failure, including a denied security provider from the license
                // validator, keeps only its message and gets the one-argument constructor's
                // default code.
                throw new CouldNotActivateInstanceException(exception.Message);
            }
        }

        private void ValidateSitecoreCredentials()
        {
            // The credential check is skipped when source creation is disabled, and the short
            // circuit means credentials are then never read. Example: DisableSourceCreation true
            // with an empty password passes; unset with an empty password throws.
            if (!SourceCreationIsDisabled() && SitecoreCredentialsAreEmpty())
            {
                throw new CouldNotActivateInstanceException(ApiErrorCodes.Activation.MISSING_SITECORE_CREDENTIALS, "When indexing Sitecore content, you must configure Sitecore credentials before activating the instance.");
            }
        }

        private bool SourceCreationIsDisabled()
        {
            OrganizationConfigurationValues organizationConfigurationValues = m_OrganizationConfigurationReader.Read();

            // An unset value counts as source creation enabled, so credentials are required by
            // default.
            if (organizationConfigurationValues.DisableSourceCreation.HasValue)
            {
                return organizationConfigurationValues.DisableSourceCreation.Value;
            }

            return false;
        }

        private bool SitecoreCredentialsAreEmpty()
        {
            SitecoreCredentialsConfigurationValues sitecoreCredentialsConfigurationValues = m_SitecoreCredentialsConfigurationReader.Read();

            // Either part blank is enough, so a username with no password still counts as empty.
            return (string.IsNullOrEmpty(sitecoreCredentialsConfigurationValues.Username) || string.IsNullOrEmpty(sitecoreCredentialsConfigurationValues.Password));
        }
    }
}
