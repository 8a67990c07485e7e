/*
 * Adds an Active Directory user identity to the search identities when the active user's domain
 * has a configured mapping. Mappings are keyed by Sitecore domain. They come either from the
 * internal constructor or from repeated AddDomainMapping calls, one XML element each. Process
 * looks up the user's domain name and, on a match, adds "AdDomain\LocalName" as a user identity;
 * with no match it adds nothing.
 */
namespace Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml;

    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Log;
    using Aldevel.Framework.Processor;
    using Aldevel.Framework.Security;
    using Aldevel.Framework.Utils;
    using Aldevel.Framework.Xml;
    using Aldevel.SearchProvider.Rest.Pipelines;

    #endregion

    public class AddActiveDirectoryIdentity : IProcessor<GetSearchUserIdentitiesArgs>
    {
        #region Constants

        private const string DOMAIN_MAPPING_ELEMENT_NAME = "domainMapping";
        private const string SITECORE_DOMAIN_ATTRIBUTE = "sitecoreDomain";
        private const string AD_DOMAIN_ATTRIBUTE = "adDomain";

        #endregion

        #region Properties

        protected IDictionary<string, DomainMapping> DomainMappings { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the lookup table from the supplied mappings; ToDictionary throws if two mappings
        /// share a SitecoreDomain or one has a null SitecoreDomain.
        /// </summary>
        internal AddActiveDirectoryIdentity(IEnumerable<DomainMapping> p_DomainMappings)
        {
            Precondition.NotNull(p_DomainMappings, () => p_DomainMappings);

            // The default string comparer is used, so the lookup in Process is case-sensitive on
            // the domain name.
            this.DomainMappings = p_DomainMappings.ToDictionary(mapping => mapping.SitecoreDomain, mapping => mapping);
        }

        /// <summary>
        /// Starts with no mappings, so Process adds nothing until AddDomainMapping has been called
        /// for each configured element.
        /// </summary>
        public AddActiveDirectoryIdentity()
        {
            this.DomainMappings = new Dictionary<string, DomainMapping>();
        }

        #endregion

        #region Interface Methods

        public void Process(GetSearchUserIdentitiesArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            DomainMapping l_DomainMapping;

            // Matches the user's domain name exactly against the trimmed SitecoreDomain keys.
            if (DomainMappings.TryGetValue(p_Args.ActiveUser.DomainName, out l_DomainMapping))
            {
                // For example, a mapping from "extranet" to "CORP" and a user with local name
                // "jdoe" give "CORP\jdoe".
                var adUserName = string.Format("{0}\\{1}", l_DomainMapping.AdDomain, p_Args.ActiveUser.LocalName);

                s_Logger.Debug("Domain mapping found for Sitecore user {0}. Adding AD user {1}.", p_Args.ActiveUser.Name, adUserName);

                p_Args.Identities.Add(new Identity
                {
                    Name = adUserName,
                    SecurityProviderName = "Active Directory",
                    Type = IdentityType.User
                });
            }

            s_Logger.TraceExiting("Process");
        }

        /// <summary>
        /// Accepts only elements named domainMapping, compared case-insensitively; any other
        /// element is logged as a warning and ignored.
        /// </summary>
        public void AddDomainMapping(XmlNode p_XmlNode)
        {
            s_Logger.TraceEntering("AddDomainMapping");

            Precondition.NotNull(p_XmlNode, () => p_XmlNode);

            if (p_XmlNode.Name.EqualsIgnoreCase(DOMAIN_MAPPING_ELEMENT_NAME))
            {
                string l_SitecoreDomain = p_XmlNode.GetAttributeValue(SITECORE_DOMAIN_ATTRIBUTE);
                string l_AdDomain = p_XmlNode.GetAttributeValue(AD_DOMAIN_ATTRIBUTE);

                // A mapping with either attribute missing or blank is dropped without a log entry.
                if (!string.IsNullOrWhiteSpace(l_SitecoreDomain) &&
                    !string.IsNullOrWhiteSpace(l_AdDomain))
                {
                    var domainMapping = new DomainMapping()
                    {
                        AdDomain = l_AdDomain.Trim(),
                        SitecoreDomain = l_SitecoreDomain.Trim()
                    };

                    // Values are trimmed before use as keys, so " extranet " and "extranet"
                    // collide; Add throws on a second mapping for the same Sitecore domain.
                    DomainMappings.Add(domainMapping.SitecoreDomain, domainMapping);
                }
            }
            else
            {
                s_Logger.Warn("The configuration element \"{0}\" is unknown and will be ignored. See the complete XML element: {1}", p_XmlNode.Name, p_XmlNode.OuterXml);
            }

            s_Logger.TraceExiting("AddDomainMapping");
        }

        #endregion

        #region Members

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region Protected Internal Classes

        /// <summary>
        /// Pairs one Sitecore domain name with the Active Directory domain that replaces it in the
        /// built user name.
        /// </summary>
        protected internal class DomainMapping
        {
            #region Properties

            public string SitecoreDomain { get; set; }
            public string AdDomain { get; set; }

            #endregion
        }

        #endregion
    }
}
