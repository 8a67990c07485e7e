/*
 * Maps two cache expirations between a configuration XmlDocument and a
 * ConfigServiceConfigurationValues object. The constructor builds one element path per value, each
 * extending the shared expirations path with its own leaf name, and stores them for Read and
 * Update to share. Read parses each element's trimmed text as a TimeSpan through
 * GetCacheExpirationTimeSpan. Update writes each TimeSpan back as text at the same paths, creating
 * nodes as needed.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;
using System;
using System.Reflection;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers
{
    /// <summary>
    /// Reads and writes the two cache expirations under
    /// configuration/sitecore/aldevel/api/cache/expirations.
    /// </summary>
    internal class ConfigServiceConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<ConfigServiceConfigurationValues>
    {
        public ConfigServiceConfigurationValuesXmlHandler()
        {
            var cacheExpireationCommonPath = new XmlElementPath
            {
                "configuration",
                "sitecore",
                "aldevel",
                "api",
                "cache",
                "expirations"
            };

            m_FetchOrganizationsCacheExpirationElementPath = new XmlElementPath(cacheExpireationCommonPath)
            {
                "fetchOrganizations"
            };

            m_FetchRegionsCacheExpirationElementPath = new XmlElementPath(cacheExpireationCommonPath)
            {
                "fetchRegions"
            };
        }

        /// <summary>
        /// A null document is not an error here: the returned object keeps its default expirations,
        /// which are TimeSpan.Zero.
        /// </summary>
        public ConfigServiceConfigurationValues Read(XmlDocument p_Content)
        {
            s_Logger.TraceEntering(nameof(Read));

            var configurationValues = new ConfigServiceConfigurationValues();

            if (p_Content != null)
            {
                configurationValues.FetchOrganizationsCacheExpiration = GetCacheExpirationTimeSpan(p_Content, m_FetchOrganizationsCacheExpirationElementPath);

                configurationValues.FetchRegionsCacheExpiration = GetCacheExpirationTimeSpan(p_Content, m_FetchRegionsCacheExpirationElementPath);
            }

            s_Logger.TraceExiting(nameof(Read));

            return configurationValues;
        }

        /// <summary>
        /// Unlike Read, both arguments are required. TimeSpan.ToString() writes the constant
        /// format, so five minutes is stored as 00:05:00, which TryParse in Read turns back into
        /// the same value.
        /// </summary>
        public void Update(XmlDocument p_Content, ConfigServiceConfigurationValues p_Values)
        {
            s_Logger.TraceEntering(nameof(Update));
            Precondition.NotNull(p_Content, () => p_Content);
            Precondition.NotNull(p_Values, () => p_Values);

            p_Content.UpdateOrCreateNode(m_FetchOrganizationsCacheExpirationElementPath, p_Values.FetchOrganizationsCacheExpiration.ToString());

            p_Content.UpdateOrCreateNode(m_FetchRegionsCacheExpirationElementPath, p_Values.FetchRegionsCacheExpiration.ToString());

            s_Logger.TraceExiting(nameof(Update));
        }

        /// <summary>
        /// Text that TimeSpan.TryParse rejects, such as "abc", yields TimeSpan.Zero instead of an
        /// exception, so a bad value silently means zero; "00:10:00" yields ten minutes and
        /// "1.00:00:00" one day.
        /// </summary>
        private TimeSpan GetCacheExpirationTimeSpan(XmlDocument p_Content, XmlElementPath p_ElementPath)
        {
            TimeSpan cacheExpiration;

            if (!TimeSpan.TryParse(AldevelIndexConfigurationUtilities.TrimValue(p_Content.GetNodeInnerText(p_ElementPath)), out cacheExpiration))
            {
                cacheExpiration = TimeSpan.Zero;
            }

            return cacheExpiration;
        }

        #region Private Data Members
        private readonly XmlElementPath m_FetchOrganizationsCacheExpirationElementPath;

        private readonly XmlElementPath m_FetchRegionsCacheExpirationElementPath;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
