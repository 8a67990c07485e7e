/*
 * Fills in configuration values that are still missing when an instance is set up. Each of four
 * helpers reads one configuration area and returns a handle. The handle is a
 * VoidConfiguratorHandle when nothing needs writing; otherwise it is whatever that configurator's
 * Write returns. ConfigureDefaultValues collects all four handles before applying any, in the
 * order organization, document options, REST endpoint, index location. Every read and Write call
 * therefore happens before the first Apply. Values already set are kept.
 */
using System.Collections.Generic;
using Aldevel.Framework;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.RestEndpoint;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public class InstanceDefaultValuesConfigurator : IInstanceDefaultValuesConfigurator
    {
        private readonly IOrganizationConfigurator m_OrganizationConfigurator;

        private readonly IDocumentOptionsConfigurator m_DocumentOptionsConfigurator;

        private readonly IRestEndpointConfigurator m_RestEndpointConfigurator;

        private readonly IIndexLocationConfigurator m_IndexLocationConfigurator;

        private readonly IAldevelSettings m_AldevelSettings;

        internal InstanceDefaultValuesConfigurator(IOrganizationConfigurator p_OrganizationConfigurator, IDocumentOptionsConfigurator p_DocumentOptionsConfigurator, IRestEndpointConfigurator p_RestEndpointConfigurator, IIndexLocationConfigurator p_IndexLocationConfigurator, IAldevelSettings p_AldevelSettings)
        {
            Precondition.NotNull(p_OrganizationConfigurator, () => p_OrganizationConfigurator);
            Precondition.NotNull(p_DocumentOptionsConfigurator, () => p_DocumentOptionsConfigurator);
            Precondition.NotNull(p_RestEndpointConfigurator, () => p_RestEndpointConfigurator);
            Precondition.NotNull(p_IndexLocationConfigurator, () => p_IndexLocationConfigurator);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            m_OrganizationConfigurator = p_OrganizationConfigurator;
            m_DocumentOptionsConfigurator = p_DocumentOptionsConfigurator;
            m_RestEndpointConfigurator = p_RestEndpointConfigurator;
            m_IndexLocationConfigurator = p_IndexLocationConfigurator;
            m_AldevelSettings = p_AldevelSettings;
        }

        public void ConfigureDefaultValues()
        {
            new List<IConfiguratorHandle>
                {
                    this.SetDefaultOrganizationValues(),
                    this.SetDefaultDocumentOptionsValues(),
                    this.SetRestEndpointValues(),
                    this.SetIndexLocationValues()
                }
                .ForEach(handle => handle.Apply());
        }

        private IConfiguratorHandle SetDefaultOrganizationValues()
        {
            OrganizationConfigurationValues organizationConfigurationValues = m_OrganizationConfigurator.Read();
            // Only the blank endpoints are copied into a fresh object, and fields already set stay
            // at their defaults in what is written. Example: with only IndexingEndpointUrl empty,
            // the written values carry the cloud indexing endpoint and nothing else.
            var organizationConfigurationValuesToWrite = new OrganizationConfigurationValues();
            bool hasChanged = false;

            if (string.IsNullOrEmpty(organizationConfigurationValues.IndexingEndpointUrl))
            {
                organizationConfigurationValuesToWrite.IndexingEndpointUrl = m_AldevelSettings.CloudIndexingEndpointUri;
                hasChanged = true;
            }

            if (string.IsNullOrEmpty(organizationConfigurationValues.PlatformEndpointUrl))
            {
                organizationConfigurationValuesToWrite.PlatformEndpointUrl = m_AldevelSettings.CloudPlatformEndpointUri;
                hasChanged = true;
            }

            if (string.IsNullOrEmpty(organizationConfigurationValues.UsageAnalyticsEndpointUrl))
            {
                organizationConfigurationValuesToWrite.UsageAnalyticsEndpointUrl = m_AldevelSettings.CloudUsageAnalyticsEndpointUri;
                hasChanged = true;
            }

            // The organization configurator writes organization and document options values
            // together, so an empty document options object goes along with them.
            var organizationConfigurationWithOptionsValuesToWrite = new OrganizationConfigurationWithOptionsValues
            {
                OrganizationConfigurationValues = organizationConfigurationValuesToWrite,
                DocumentOptionsConfigurationValues = new DocumentOptionsConfigurationValues()
            };

            // With all three endpoints already set, Write is not called and a
            // VoidConfiguratorHandle is returned instead.
            if (!hasChanged)
            {
                return new VoidConfiguratorHandle();
            }

            return m_OrganizationConfigurator.Write(organizationConfigurationWithOptionsValuesToWrite);
        }

        private IConfiguratorHandle SetDefaultDocumentOptionsValues()
        {
            DocumentOptionsConfigurationValues documentOptionsConfigurationValues = m_DocumentOptionsConfigurator.Read();
            bool hasChanged = false;

            // Only an unset IndexPermissions becomes true; an explicit false is kept. Unlike the
            // organization case, the read object itself is changed and written back whole.
            if (!documentOptionsConfigurationValues.IndexPermissions.HasValue)
            {
                documentOptionsConfigurationValues.IndexPermissions = true;
                hasChanged = true;
            }

            if (!hasChanged)
            {
                return new VoidConfiguratorHandle();
            }

            return m_DocumentOptionsConfigurator.Write(documentOptionsConfigurationValues);
        }

        private IConfiguratorHandle SetRestEndpointValues()
        {
            RestEndpointConfigurationValues restEndpointConfigurationValues = m_RestEndpointConfigurator.Read();

            // An area already marked configured is left alone; otherwise its values are passed
            // back to Write unchanged, as read.
            if (restEndpointConfigurationValues.IsConfigured)
            {
                return new VoidConfiguratorHandle();
            }

            return m_RestEndpointConfigurator.Write(restEndpointConfigurationValues);
        }

        private IConfiguratorHandle SetIndexLocationValues()
        {
            IndexLocationConfigurationValues indexLocationConfigurationValues = m_IndexLocationConfigurator.Read();

            // Same rule as the REST endpoint: configured means no write, otherwise the values as
            // read go to Write.
            if (indexLocationConfigurationValues.IsConfigured)
            {
                return new VoidConfiguratorHandle();
            }

            return m_IndexLocationConfigurator.Write(indexLocationConfigurationValues);
        }
    }
}
