/*
 * Carries two cache lifetimes that the XML handler reads from and writes to configuration.
 */
using System;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers
{
    internal class ConfigServiceConfigurationValues
    {
        public TimeSpan FetchOrganizationsCacheExpiration { get; set; }

        public TimeSpan FetchRegionsCacheExpiration { get; set; }
    }
}
