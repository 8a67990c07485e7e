/*
 * Turns a namespace string into an API version number. Extract finds a dot-delimited segment
 * matching v plus digits or beta through the injected regex helper, strips the v and parses the
 * rest; beta maps to ApiVersionConstants.BETA_VERSION_NUMERIC_VALUE. A namespace without such a
 * segment, or whose digits do not parse, raises NamespaceNameException.
 */
using System;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Helpers;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers;
using Aldevel.Service.Api.Framework.Routes.Metadata.Validators;

namespace Aldevel.Service.Api.Framework.Version.Metadata
{
    public class NamespaceVersionExtractor : INamespaceVersionExtractor
    {   
        /// <summary>
        /// The dots on both sides require the version to be an inner segment, so "Api.v2.Users"
        /// yields "v2" but a namespace ending in ".v2" does not match.
        /// </summary>
        internal const string NAMESPACE_VERSION_EXTRACTOR = @"\.(v\d+|beta)\.";
        private const string VERSION_PREFIX = "v";
        private readonly IRegexHelper m_RegexHelper;

        public NamespaceVersionExtractor()
            :this(new RegexIgnoreCaseHelper())
        {
            
        }

        internal NamespaceVersionExtractor(IRegexHelper p_RegexHelper)
        {
            Precondition.NotNull(p_RegexHelper, () => p_RegexHelper);

            m_RegexHelper = p_RegexHelper;
        }

        public int Extract(string p_Namespace)
        {
            Precondition.NotEmpty(p_Namespace, () => p_Namespace);

            var version = m_RegexHelper.ExtractSingleGroup(p_Namespace, NAMESPACE_VERSION_EXTRACTOR);

            if (string.IsNullOrEmpty(version))
                throw new NamespaceNameException(string.Format("Unable to extract version from namespace '{0}'.", p_Namespace));

            var numericVersion = RemoveVersionPrefix(version);

            int versionAsInt;
            // Digits too large for an int, such as v99999999999, fail here and lead to the
            // exception below.
            var isVersionNumeric = int.TryParse(numericVersion, out versionAsInt);
            var isVersionZero = StringUtilities.EqualsIgnoreCase(numericVersion, "beta");

            if (!isVersionNumeric && !isVersionZero)
                throw new NamespaceNameException(string.Format("Unable to extract version from namespace '{0}'.", p_Namespace));

            if (isVersionZero)
                versionAsInt = ApiVersionConstants.BETA_VERSION_NUMERIC_VALUE;

            return versionAsInt;
        }

        private string RemoveVersionPrefix(string p_Version)
        {
            // A string of length one, such as a lone "v", is returned unchanged and then fails to
            // parse.
            if (!p_Version.StartsWith(VERSION_PREFIX, StringComparison.OrdinalIgnoreCase) || p_Version.Length <= 1)
                return p_Version;

            return p_Version.Substring(1);
        }
    }
}
