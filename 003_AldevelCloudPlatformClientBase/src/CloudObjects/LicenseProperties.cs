using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// The license properties of an organization.
    /// </summary>
    public class LicenseProperties : AbstractCloudObject
    {
        /// <summary>
        /// Same key string as IS_ALDEVEL_ML_RECOMMENDATIONS_ENABLED, so the fallback lookups below
        /// read the same entry twice.
        /// </summary>
        internal const string IS_REVEAL_RECOMMENDATIONS_ENABLED_FALLBACK = "IsRevealRecommendationsEnabled";

        /// <summary>
        /// A parameter that gets or sets the edition name of the license
        /// </summary>
        public const string EDITION_PROPERTY_PARAMETER_NAME = "EditionName";

        /// <summary>
        /// A parameter that gets or sets the cesLicence of the license
        /// </summary>
		[Obsolete("This constant is now deprecated and will be removed in a future version.")]
        public const string CESLICENSE_PARAMETER_NAME = "CesLicense";

        /// <summary>
        /// A parameter that gets or sets the recommendations configured flag of the license
        /// </summary>
        public const string IS_ALDEVEL_ML_RECOMMENDATIONS_ENABLED = "IsRevealRecommendationsEnabled";
        
        /// <summary>
        /// A parameter that gets the content permissions of the license.
        /// </summary>
		public const string CONTENT_PARAMETER_NAME = "content";

        /// <summary>
        /// Gets or sets the license edition name
        /// </summary>
        public string EditionName
        {
            get
            {
                return GetProperty(EDITION_PROPERTY_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(EDITION_PROPERTY_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the ces license of the license
        /// </summary>
		[Obsolete("\"CesLicense\" is now deprecated and will be removed in a future version.")]
        public string CesLicense
        {
            get
            {
                return GetProperty(CESLICENSE_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(CESLICENSE_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets if producton recommendations are configured
        /// </summary>
        public bool IsAldevelMLRecommendationsConfigured
        {
            get
            {
                // True when either key is present, whatever its value; a stored false still counts
                // as configured.
                return ContainsKey(IS_ALDEVEL_ML_RECOMMENDATIONS_ENABLED) || ContainsKey(IS_REVEAL_RECOMMENDATIONS_ENABLED_FALLBACK);
            }
        }

        /// <summary>
        /// Gets or sets if producton recommendations are enabled
        /// </summary>
        public bool IsAldevelMLRecommendationsEnabled
        {
            get
            {
                // Either key holding true enables the feature; a missing key reads as false.
                return GetProperty(IS_ALDEVEL_ML_RECOMMENDATIONS_ENABLED, false)
                    || GetProperty(IS_REVEAL_RECOMMENDATIONS_ENABLED_FALLBACK, false);
            }
            set
            {
                // Only the primary key is written. Setting false does not clear a true stored
                // under the fallback key, which the getter would still report.
                SetProperty(IS_ALDEVEL_ML_RECOMMENDATIONS_ENABLED, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="LicenseContentLimits" /> of the license.
        /// </summary>
        public LicenseContentLimits ContentLimits
        {
            get
            {
                // Null when the license has no "content" entry, so callers must check before
                // reading limits.
                return GetProperty(CONTENT_PARAMETER_NAME, (LicenseContentLimits)null);
            }
            set
            {
                SetProperty(CONTENT_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseProperties" /> class, using the default dictionary provider.
        /// </summary>
        /// <remarks>Derived classes must make sure that a public serialization constructur with the <see cref="AbstractCloudObject.UnderlyingObject" /> parameter exists.</remarks>
        public LicenseProperties() : base(new Dictionary<string, object>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseProperties" /> class using the specified object.
        /// </summary>
        /// <remarks>Derived classes must make sure that a public serialization constructur with the <see cref="AbstractCloudObject.UnderlyingObject" /> parameter exists.</remarks>
        /// <param name="p_Dictionary">Dictionary used as storage for cloud entities. Cannot be <see langword="null" />.</param>
        public LicenseProperties(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
        {
        }
    }
}
