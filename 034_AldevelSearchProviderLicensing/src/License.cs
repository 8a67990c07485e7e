/*
 * Reads license terms out of a key/value cloud object. Editions, limits, connector rights and
 * feature flags are exposed as typed properties, each with a fallback when its key is absent.
 * Limits under "searchapi" and "content" are read through nested paths. The edition is inferred by
 * matching enum names inside the "type" string. Feature checks go through two lookup tables of
 * lambdas built in the constructor, so each answer is computed from the current property values at
 * call time. Support-plan status and expiration delay are derived from the stored expiration date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Utilities;

namespace Aldevel.SearchProvider.Licensing
{
  public class License : AbstractCloudObject, ILicenseDetails
  {
    #region Constants

    internal const string IS_REVEAL_RECOMMENDATIONS_ENABLED = "IsRevealRecommendationsEnabled";

    #endregion

    #region Static Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

    #endregion

    #region Fields
    
    /// <summary>
    /// Maps each known feature to a check that decides whether the license enables it; looked up by
    /// IsFeatureEnabled.
    /// </summary>
    private readonly Dictionary<LicenseFeature, Func<bool>> m_FeaturesToProperties;
    /// <summary>
    /// Holds features whose "configured" state needs its own check; features missing here count as
    /// configured when they appear in m_FeaturesToProperties.
    /// </summary>
    private readonly Dictionary<LicenseFeature, Func<bool>> m_FeaturesConfigurationToProperties;

    #endregion

    #region Properties

    [Obsolete("This property is now deprecated and will be removed in a future version.")]
    public string CesLicense
    {
      get
      {
        return GetProperty( "CesLicense", "" );
      }
    }

    public IEnumerable<LicenseConnector> Connectors
    {
      get
      {
        // Falls back to an empty list, so callers can enumerate without a null check when the
        // license has no "connectors" entry.
        return GetProperty<IEnumerable<LicenseConnector>>( "connectors", new List<LicenseConnector>() );
      }
    }

    public IEnumerable<ILicenseConnectorDetails> ConnectorsDetails
    {
      get
      {
        return Connectors;
      }
    }

    public bool IsAnalyticsLoggingEnabled
    {
      get
      {
        return GetProperty( "IsAnalyticsLoggingEnabled", false );
      }
    }

    public bool IsContentPersonalizationEnabled
    {
      get
      {
        return GetProperty( "IsContentPersonalizationEnabled", false );
      }
    }

    public bool IsDmsConditionalRenderingEnabled
    {
      get
      {
        return GetProperty( "IsDmsConditionalRenderingEnabled", false );
      }
    }

    public bool IsExternalContentEnabled
    {
      get
      {
        return GetProperty( "IsExternalContentEnabled", false );
      }
    }

    public bool IsLayoutPersonalizationEnabled
    {
      get
      {
        return GetProperty( "IsLayoutPersonalizationEnabled", false );
      }
    }

    public bool IsRuleEditorEnabled
    {
      get
      {
        return GetProperty( "IsRuleEditorEnabled", false );
      }
    }

    public bool IsSitecoreConnectorAllowed
    {
      get
      {
        // True if at least one connector is allowed and has type "SITECORE", compared
        // case-insensitively; an empty connector list gives false.
        return Connectors.Any( connector => connector.Allowed && StringUtilities.EqualsIgnoreCase( connector.Type, "SITECORE" ) );
      }
    }

    public bool IsFreeEdition
    {
      get
      {
        // The four edition checks compare against Version, so they share its fallback to Free when
        // "type" matches no edition name.
        return Version == LicenseEdition.Free;
      }
    }

    public bool IsTrialEdition
    {
      get
      {
        return Version == LicenseEdition.Trial;
      }
    }

    public bool IsProEdition
    {
      get
      {
        return Version == LicenseEdition.Pro;
      }
    }

    public bool IsEnterpriseEdition
    {
      get
      {
        return Version == LicenseEdition.Enterprise;
      }
    }

    public bool IsCloudOnlyLicense
    {
      get
      {
        // Cloud-only and on-premise-only are exact opposites, so every license is exactly one of
        // them.
        return IsSitecoreConnectorAllowed;
      }
    }

    public bool IsOnPremiseOnlyLicense
    {
      get
      {
        return !IsCloudOnlyLicense;
      }
    }

    public bool IsMirrorsLimited
    {
      get
      {
        // The "limited" flags default to true, so a license missing these keys is treated as
        // limited.
        return GetProperty( "IsMirrorsLimited", true );
      }
    }

    public bool IsMonthlyQueriesLimited
    {
      get
      {
        return GetProperty( "IsMonthlyQueriesLimited", true );
      }
    }

    public bool IsOtherDocumentsLimited
    {
      get
      {
        return GetProperty( "IsOtherDocumentsLimited", true );
      }
    }

    public bool IsPushDocumentsLimited
    {
      get
      {
        return GetProperty( "IsPushDocumentsLimited", true );
      }
    }

    [Obsolete("This attribute has been deprecated and will be removed in a future release.")]
    public bool IsQueryRateLimited
    {
      get
      {
        return GetProperty( "IsQueryRateLimited", true );
      }
    }

    public int MirrorsLimit
    {
      get
      {
        // With no "MirrorsLimit" key, one mirror is assumed; the other numeric limits in this
        // class fall back to 0.
        return GetProperty( "MirrorsLimit", 1 );
      }
    }

    public int MonthlyQueriesLimit
    {
      get
      {
        return GetProperty( "MonthlyQueriesLimit", 0 );
      }
    }

    public bool IsAldevelMLRecommendationsEnabled
    {
      get
      {
        // True only when the stored flag is true. A missing key gives false.
        return ( GetProperty( IS_REVEAL_RECOMMENDATIONS_ENABLED, false ) || GetProperty( IS_REVEAL_RECOMMENDATIONS_ENABLED, false ) );
      }
    }

    public bool IsAldevelMLRecommendationsConfigured
    {
      get
      {
        // Checks only that the key exists, whatever its value, so a flag stored as false still
        // counts as configured.
        return ( ContainsKey( IS_REVEAL_RECOMMENDATIONS_ENABLED ) || ContainsKey( IS_REVEAL_RECOMMENDATIONS_ENABLED ) );
      }
    }

    public int OtherDocumentsLimit
    {
      get
      {
        return GetProperty( "OtherDocumentsLimit", 0 );
      }
    }

    public string OwnerEmail
    {
      get
      {
        return GetProperty( "ownerEmail", "" );
      }

      set
      {
        SetProperty( "ownerEmail", value );
      }
    }

    public string OrganizationName
    {
      get
      {
        return GetProperty( "organizationName", "" );
      }

      set
      {
        SetProperty( "organizationName", value );
      }
    }

    public string OrganizationId
    {
      get
      {
        return GetProperty( "organizationId", "" );
      }

      set
      {
        SetProperty( "organizationId", value );
      }
    }

    [Obsolete( "Use \"QueryQuotaPerOrgLimit\" instead." )]
    public int QueryRateLimit
    {
      get
      {
        return GetProperty( "QueryRateLimit", 20 );
      }
    }

    public int QueryQuotaPerOrgLimit
    {
      get
      {
        // Read from the nested "searchapi" object. The fallback of 30 applies when that path is
        // not found, and 50 applies for query suggestions below.
        return GetPropertyFromPath( new[] { "searchapi", "queryQuotaPerOrgLimit" }, 30 );
      }
    }

    public int QuerySuggestQuotaPerOrgLimit
    {
      get
      {
        return GetPropertyFromPath( new[] { "searchapi", "querySuggestQuotaPerOrgLimit" }, 50 );
      }
    }

    public int PushDocumentsLimit
    {
      get
      {
        return GetProperty( "PushDocumentsLimit", 0 );
      }
    }

    public int LicenseVersion
    {
      get
      {
        return GetProperty("LicenseVersion", 3);
      }
    }

    public string ProductEdition
    {
      get
      {
        return GetProperty( "productEdition", "" );
      }

      set
      {
        SetProperty( "productEdition", value );
      }
    }

    public string ProductType
    {
      get
      {
        return GetProperty( "productType", "" );
      }

      set
      {
        SetProperty( "productType", value );
      }
    }

    public DateTime LicenseExpirationDate
    {
      get
      {
        // DateTime.MinValue marks "no expiration date". GetLicenseExpirationDelay relies on this
        // and returns null in that case.
        return GetProperty( "expirationDate", DateTime.MinValue );
      }
    }

    public string LicenseTypeRaw
    {
      get
      {
        return GetProperty( "type", "" );
      }
    }

    public string EditionName
    {
        get
        {
            // Starts from the stored "EditionName" or, when empty, from the edition enum name.
            // Exactly one suffix is then added, because the two checks below are complements. For
            // example, Enterprise with an allowed SITECORE connector becomes "Enterprise - Cloud".
            var EditionName = GetProperty("EditionName", "");
            if (string.IsNullOrEmpty(EditionName))
                EditionName = Version.ToString();

            if (IsCloudOnlyLicense)
                EditionName += " - Cloud";
            if (IsOnPremiseOnlyLicense)
                EditionName += " - On-Premises";
            return EditionName;
        }
    }

    public LicenseEdition Version
    {
      get
      {
        var licenseType = GetProperty("type", "");

        LicenseEdition licenseEdition;
        // Takes the first LicenseEdition name, in declaration order, that appears anywhere in
        // "type" case-insensitively, then parses it. For example, "trial" yields Trial. When no
        // name matches, FirstOrDefault gives null, TryParse fails and Free is returned.
        if (Enum.TryParse(Enum.GetNames(typeof(LicenseEdition)).FirstOrDefault(type => StringUtilities.ContainsIgnoreCase(licenseType, type)), true, out licenseEdition))
        {
            return licenseEdition;
        }

        return LicenseEdition.Free;
      }
    }

    public int NumberOfFieldsLimit
    {
      get
      {
        return GetPropertyFromPath( new[] { "content", "numberOfFieldsLimit" }, 0 );
      }
    }

    public int NumberOfDocumentsLimit
    {
      get
      {
        return GetPropertyFromPath( new[] { "content", "numberOfDocumentsLimit" }, 0 );
      }
    }

    public int NumberOfSecurityProvidersLimit
    {
      get
      {
        return GetPropertyFromPath( new [] { "content", "numberOfSecurityProvidersLimit" }, 0 );
      }
    }

    public bool IsSecurityProviderCreationAllowed
    {
      get
      {
        // Needs a limit of at least 2: a limit of 1, or the default 0, disallows creation.
        return NumberOfSecurityProvidersLimit > 1;
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Starts from an empty property bag, so every property returns its fallback value.
    /// </summary>
    public License()
      : this(new Dictionary<string, object>())
    {
    }

    public License(Dictionary<String, Object> p_Dictionary)
      : base(p_Dictionary)
    {
      // The lambdas read properties when they are called, so later property changes are reflected.
      // AldevelAnalytics is always enabled.
      m_FeaturesToProperties = new Dictionary<LicenseFeature, Func<bool>>
      {
        {LicenseFeature.Analytics, () => ( (IsEnterpriseEdition || IsAnalyticsLoggingEnabled ))},
        {LicenseFeature.ContentPersonalization, () => ( (IsEnterpriseEdition || IsContentPersonalizationEnabled ))},
        {LicenseFeature.AldevelAnalytics, () => ( true )},
        {LicenseFeature.DmsConditionalRendering, () => ( (IsEnterpriseEdition || IsDmsConditionalRenderingEnabled ))},
        {LicenseFeature.ExternalContent, () => ( (IsEnterpriseEdition || IsExternalContentEnabled ))},
        {LicenseFeature.LayoutPersonalization, () => ( (IsEnterpriseEdition || IsLayoutPersonalizationEnabled ))},
        {LicenseFeature.RuleEditor, () => ( (IsEnterpriseEdition || IsRuleEditorEnabled ))},
        {LicenseFeature.AldevelMLRecommendations, () => ( IsCloudOnlyLicense && IsAldevelMLRecommendationsEnabled ) },
        {LicenseFeature.AldevelML, () => ( (IsCloudOnlyLicense ))}
      };

      m_FeaturesConfigurationToProperties = new Dictionary<LicenseFeature, Func<bool>>
      {
        {LicenseFeature.AldevelMLRecommendations, () => IsAldevelMLRecommendationsConfigured}
      };
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Only Pro, Enterprise or cloud-only licenses have a support plan; all others report
    /// Nonexistent.
    /// </summary>
    public LicenseSupportPlanStatus GetLicenseSupportPlanStatus()
    {
      var licenseSupportPlanStatus = LicenseSupportPlanStatus.Nonexistent;
      if ( IsProEdition || IsEnterpriseEdition || IsCloudOnlyLicense )
      {
        // Fractional days left, in UTC. Zero or less means expired and up to 14 means about to
        // expire, so 10.5 days gives AboutToExpire and 20 gives Active. A missing date (MinValue)
        // gives a large negative value and therefore Expired.
        var timeBeforeExpiration = ( LicenseExpirationDate - DateTime.UtcNow ).TotalDays;

        if ( timeBeforeExpiration <= 0 )
        {
          licenseSupportPlanStatus = LicenseSupportPlanStatus.Expired;
        }
        else if ( timeBeforeExpiration <= 14 )
        {
          licenseSupportPlanStatus = LicenseSupportPlanStatus.AboutToExpire;
        }
        else
        {
          licenseSupportPlanStatus = LicenseSupportPlanStatus.Active;
        }
      }

      return licenseSupportPlanStatus;
    }

    public LicenseExpirationDelay GetLicenseExpirationDelay()
    {
      if ( LicenseExpirationDate == DateTime.MinValue )
      {
        return null;
      }

      return new LicenseExpirationDelay( LicenseExpirationDate );
    }

    public bool IsFeatureEnabled(LicenseFeature p_LicenseFeature)
    {
      s_Logger.TraceEntering( "IsFeatureEnabled" );
      // Uses the dictionary indexer, so a feature with no entry in m_FeaturesToProperties throws
      // KeyNotFoundException.
      bool isFeatureEnabled = m_FeaturesToProperties[p_LicenseFeature].Invoke();

      s_Logger.TraceExiting("IsFeatureEnabled");
      return isFeatureEnabled;
    }

    public bool IsFeatureConfigured(LicenseFeature p_LicenseFeature)
    {
      s_Logger.TraceEntering("IsFeatureConfigured");
      Func<bool> response;
      // A feature with its own configuration check runs that check. Any other feature counts as
      // configured when it has an entry in m_FeaturesToProperties, whatever that entry would
      // return.
      var isFeatureEnabled = m_FeaturesConfigurationToProperties.TryGetValue(p_LicenseFeature, out response) ? m_FeaturesConfigurationToProperties[p_LicenseFeature].Invoke() : m_FeaturesToProperties.ContainsKey(p_LicenseFeature);

      s_Logger.TraceExiting("IsFeatureConfigured");
      return isFeatureEnabled;
    }

    #endregion
  }
}
