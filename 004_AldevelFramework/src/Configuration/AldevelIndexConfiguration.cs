using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using Aldevel.Framework.Configuration.ForeignKeys;
using Aldevel.Framework.Connection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// The Aldevel index configuration.
  /// </summary>
  public class AldevelIndexConfiguration : ProviderIndexConfiguration
  {
    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Regular expression used by <see cref="FarmName"/> setter to remove invalid characters from the <c>FarmName</c>.
    /// </summary>
    private const string FARM_NAME_RESTRICTION_REGEX = "[^a-zA-Z0-9\\-_.#{}\\|\\s]";

    /// <summary>
    /// Minimum value of the <c>RequirementsInvalidateDelay</c> value property that is not causing a warning.
    /// </summary>
    internal const int MINIMUM_REQUIREMENTS_INVALIDATE_DELAY = 1;

    /// <summary>
    /// Threshold value of the <see cref="RequirementsInvalidateDelay" /> value property where it stops triggering warnings.
    /// </summary>
    internal const int WARNING_THRESHOLD_REQUIREMENTS_INVALIDATE_DELAY = 10;

    /// <summary>
    /// Regular expression used to check if a sitecoreUsername property value is in the following format: domain\username.
    /// </summary>
    private static readonly Regex s_UsernameRegex = new Regex("^[^\\\\/]+(\\\\|/)[^\\\\/]+$", RegexOptions.Compiled);

    /// <summary>
    /// The local farm name.
    /// </summary>
    private string m_FarmName;

    /// <summary>
    /// The multiple value separator. Used when sitecore fields contains more than 1 value. Default value is ";"
    /// </summary>
    private string m_MultipleValueSeparator;

    /// <summary>
    /// The security provider name.
    /// </summary>
    private string m_SecurityProviderName;

    /// <summary>
    /// The QUEUE server URL i.e. the URL of the desired uMgmt instance.
    /// </summary>
    private string m_ServerUrl;

    /// <summary>
    /// The password service account's Sitecore account.
    /// </summary>
    private IEncryptedConfigurationValue m_SitecorePassword;

    /// <summary>
    /// The username of service account's Sitecore account.
    /// </summary>
    private string m_SitecoreUsername;

    /// <summary>
    /// The user identity name.
    /// </summary>
    private string m_UserIdentityName;

    /// <summary>
    /// The helper class that manages the authentication against Sitecore's user manager.
    /// </summary>
    private readonly IAuthenticationManager m_AuthenticationManager;

    /// <summary>
    /// The encrypter responsible for encrypting and decrypting the security providers.
    /// </summary>
    private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

    /// <summary>
    /// Factory used to retrieve info about websites.
    /// </summary>
    private readonly ISiteContextFactory m_SiteContextFactory;

    /// <summary>
    /// Class that allow access the "fieldNames" field in <see cref="Sitecore.ContentSearch.SitecoreIndexableItem"/> class.
    /// </summary>
    private readonly IAddComputedIndexFieldAccessor m_AddComputedIndexFieldAccessor;

    /// <summary>
    /// The associated search index instance.
    /// </summary>
    internal ISearchIndex SearchIndex { get; set; }

    /// <summary>
    /// Gets or sets the Aldevel Cloud platform configuration.
    /// </summary>
    public CloudPlatformConfiguration CloudPlatformConfiguration { get; set; }

    /// <summary>Whether the index is backed by the Aldevel Cloud platform.</summary>
    public bool IsAldevelCloudPlatform => CloudPlatformConfiguration != null;

    /// <summary>Gets or sets the on-premises admin service configuration.</summary>
    public AdminServiceConfiguration AdminServiceConfiguration { get; set; }

    /// <summary>Binary data at least this large is compressed before it is queued.</summary>
    public int QueueCompressionThresholdInBytes { get; set; }

    /// <summary>The URI of the web service from which the on-premises crawler fetches binary data.</summary>
    public string SitecoreWebServiceUri { get; set; }

    /// <summary>Whether the on-premises first time setup check is skipped.</summary>
    public bool SkipFirstTimeSetupCheck { get; set; }

    /// <summary>Whether or not we are going to attempt to delete excluded item during noraml reindex</summary>
    public bool ForceDeleteExcludedItems { get; set; }

    /// <summary>
    /// The name of the Aldevel collection. Note that the collection name must only contain alphanumerical characters,
    /// underscores, or dashes.
    /// </summary>
    public string CollectionName
    {
      get
      {
        // Deprecated settings always read as null and only log a warning.
        s_Logger.Warn("\"CollectionName\" node is now deprecated.");
        return null;
      }

      set
      {
        // Assigned values are discarded; a warning is logged only when a value is present.
        if (value != null)
        {
          s_Logger.Warn("\"CollectionName\" node is now deprecated. Remove it from your configuration.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the aldevel reflection factory.
    /// </summary>
    /// <value>
    /// The aldevel reflection factory.
    /// </value>
    public IAldevelReflectionFactory AldevelReflectionFactory { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [encrypt data on queue].
    /// </summary>
    /// <value>
    /// <c>true</c> if [encrypt data on queue]; otherwise, <c>false</c>.
    /// </value>
    [Obsolete("This attribute is deprecated and will be removed in a future version.")]
    public bool EncryptDataOnQueue { get; set; }

    /// <summary>
    /// The name of the local farm. This parameter is optional. When empty, the local Sitecore server name will
    /// be used.
    /// </summary>
    public string FarmName
    {
      get { return m_FarmName; }
      // Characters other than letters, digits, "-_.#{}|" and white space become "_"; for example,
      // "farm/1" becomes "farm_1". A null value passes TrimValue unchanged and makes Regex.Replace
      // throw.
      set { m_FarmName = Regex.Replace(AldevelIndexConfigurationUtilities.TrimValue(value), FARM_NAME_RESTRICTION_REGEX, "_"); }
    }

    /// <summary>
    /// Gets or sets the size of the fields batch.
    /// </summary>
    /// <value>
    /// The size of the fields batch.
    /// </value>
    public int FieldsBatchSize { get; set; }

    /// <summary>
    /// A class that describes the foreign keys configuration on a source source specific field.
    /// </summary>
    public ForeignKeysConfiguration ForeignKeysConfiguration { get; set; }

    /// <summary>
    /// The forms authentication configuration
    /// </summary>
    public FormsAuthConfiguration FormsAuthConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the index file path.
    /// </summary>
    /// <value>
    /// The index file path.
    /// </value>
    [Obsolete("This attribute is deprecated and will be removed in a future version.")]
    public string IndexFilePath { get; set; }

    /// <summary>Whether or not we index Analytics fields.</summary>
    public bool IndexAnalyticsFields { get; set; }

    /// <summary>Whether or not we index Aldevel analytics fields.</summary>
    public bool IndexAldevelFields { get; set; }

    /// <summary>
    /// Indicates if the items that have the indexed item as one of its dependency should be indexed when the
    /// item got updated.
    /// </summary>
    public bool IndexReferrerItemsOnUpdate { get; set; }

    /// <summary>Whether an item whose computed field fails is left out of the index.</summary>
    public bool SkipItemOnComputedFieldError { get; set; }

    /// <summary>
    /// The maximum number of simultaneous SearchService connections for sites indexing.
    /// </summary>
    public int MaximumIndexingConnections { get; set; }

    /// <summary>
    /// The maximum number a simultaneous SearchService connections for expanding sitecore permissions into Aldevel permissions
    /// </summary>
    public int MaximumExpandingPermissionsConnections { get; set; }

    /// <summary>
    /// The multiple value separator. Used when sitecore fields contains more than 1 value. Default value is ";"
    /// </summary>
    public string MultipleValueSeparator
    {
      get { return m_MultipleValueSeparator; }
      set
      {
        // Null or empty values are ignored, so the separator keeps its previous value, ";" by
        // default.
        if (!string.IsNullOrEmpty(value))
        {
          m_MultipleValueSeparator = value;
        }
      }
    }

    /// <summary>
    /// Calculate whether or not we want to push permissions on a rebuild. This will slowdown the rebuild process.
    /// </summary>
    public bool PushPermissionsOnRebuild { get; set; }

    /// <summary>
    /// The custom filtering applied on search queries
    /// </summary>
    public QueryConfiguration QueryConfiguration { get; set; }

    /// <summary>
    /// If the queue is protected by password, sets its password.
    /// </summary>
    public string QueuePassword
    {
      get
      {
        s_Logger.Warn("\"QueuePassword\" node is now deprecated.");
        return null;
      }

      set
      {
        if (value != null)
        {
          s_Logger.Warn("\"QueuePassword\" node is now deprecated. Remove it from your configuration.");
        }
      }
    }

    /// <summary>The URI of the queue.</summary>
    public string QueueUri
    {
      get
      {
        s_Logger.Warn("\"QueueUri\" node is now deprecated.");
        return null;
      }

      set
      {
        if (value != null)
        {
          s_Logger.Warn("\"QueueUri\" node is now deprecated. Remove it from your configuration.");
        }
      }
    }

    /// <summary>If the queue is protected by login/password, sets its username.</summary>
    public string QueueUsername
    {
      get
      {
        s_Logger.Warn("\"QueueUsername\" node is now deprecated.");
        return null;
      }

      set
      {
        if (value != null)
        {
          s_Logger.Warn("\"QueueUsername\" node is now deprecated. Remove it from your configuration.");
        }
      }
    }

    /// <summary>
    /// Gets or sets the requirements invalidate delay.
    /// </summary>
    /// <value>
    /// The requirements invalidate delay.
    /// </value>
    public int RequirementsInvalidateDelay { get; set; }

    /// <summary>
    /// Gets or sets the search service provider.
    /// </summary>
    /// <value>
    /// The search service provider.
    /// </value>
    public IClientSessionWrapperFactory SearchServiceProvider { get; set; }

    /// <summary>
    /// A class that describes the security features configuration in this index's SearchResultItems.
    /// </summary>
    public SecurityConfiguration SecurityConfiguration { get; set; }

    /// <summary>
    /// The security provider name.
    /// </summary>
    public string SecurityProviderName
    {
      get { return m_SecurityProviderName; }
      set
      {
        var provider = AldevelIndexConfigurationUtilities.TrimValue(value);
        // Blank names are stored as an empty string, so this property is never null after an
        // assignment.
        m_SecurityProviderName = string.IsNullOrWhiteSpace(provider) ? "" : provider;
      }
    }

    /// <summary>
    /// The QUEUE server URL i.e. the URL of the desired uMgmt instance.
    /// </summary>
    public string ServerUrl
    {
      get { return m_ServerUrl; }
      set => m_ServerUrl = AldevelIndexConfigurationUtilities.TrimValue(value);
    }

    /// <summary>Whether or not the SearchService is to shorten URLs.</summary>
    public bool ShortenUrls { get; set; }

    /// <summary>
    /// Indicates whether to skip the validation checking if the specified site name is valid or not. You can disable
    /// this validation but be aware that using an invalid site name will cause all items indexed to act as if they were
    /// allowed to anyone since the security provider will not be able to resolve the site's permissions.
    /// </summary>
    public bool SkipSiteNameValidation { get; set; }

    /// <summary>
    /// The name of the site on which to apply the security rules. The default value is "website".
    /// </summary>
    public string SiteName { get; set; }

    /// <summary>ExpandUsers flag.</summary>
    public bool ExpandUsers { get; set; }

    /// <summary>
    /// The password service account's Sitecore account.
    /// </summary>
    public string SitecorePassword
    {
      get { return m_SitecorePassword?.GetDecryptedValue() ?? ""; }
      set
      {
        var password = AldevelIndexConfigurationUtilities.TrimValue(value);
        // Wrapped for encryption under the name "SitecorePassword"; the getter returns an empty
        // string when nothing was set.
        m_SitecorePassword = new EncryptedConfigurationValue("SitecorePassword", password, m_ConfigurationValueEncrypter);
      }
    }

    /// <summary>The username of service account's Sitecore account.</summary>
    public string SitecoreUsername
    {
      get { return m_SitecoreUsername; }
      set => m_SitecoreUsername = AldevelIndexConfigurationUtilities.TrimValue(value);
    }

    /// <summary>
    /// Gets or sets the name of the user identity. This should match the identityManager's "fieldName" attribute value in
    /// the cd_dsls_processing.dll.config file of the search services.
    /// </summary>
    public string UserIdentityName
    {
      get { return m_UserIdentityName; }
      set
      {
        var identityName = AldevelIndexConfigurationUtilities.TrimValue(value);
        // Same rule as SecurityProviderName: blank values become an empty string.
        m_UserIdentityName = string.IsNullOrWhiteSpace(identityName) ? "" : identityName;
      }
    }

    /// <summary>
    /// Whether or not to disable "Source creation" in SearchService.
    /// When enabled, the Sitecore credentials check is skipped.
    /// </summary>
    public bool DisableSourceCreation { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelIndexConfiguration" /> class.
    /// </summary>
    /// <param name="p_AldevelReflectionFactory">The aldevel reflection factory.</param>
    /// <param name="p_AuthenticationManager">The authentication manager.</param>
    /// <param name="p_ConfigurationValueEncrypter">A <see cref="IConfigurationValueEncrypter"/> implementation.</param>
    /// <param name="p_SiteContextFactory">The factory that can create <see cref="ISiteContext"/>.</param>
    public AldevelIndexConfiguration(
      IAldevelReflectionFactory p_AldevelReflectionFactory,
      IAuthenticationManager p_AuthenticationManager,
      IConfigurationValueEncrypter p_ConfigurationValueEncrypter,
      ISiteContextFactory p_SiteContextFactory)
      : this(
        p_AldevelReflectionFactory,
        p_AuthenticationManager,
        p_ConfigurationValueEncrypter,
        p_SiteContextFactory,
        AddComputedIndexFieldAccessorProvider.GetInstance())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelIndexConfiguration" /> class.
    /// </summary>
    /// <param name="p_AldevelReflectionFactory">The aldevel reflection factory.</param>
    /// <param name="p_AuthenticationManager">The authentication manager.</param>
    /// <param name="p_ConfigurationValueEncrypter">A <see cref="IConfigurationValueEncrypter"/> implementation.</param>
    /// <param name="p_SiteContextFactory">The factory that can create <see cref="ISiteContext"/>.</param>
    /// <param name="p_AddComputedIndexFieldAccessor">The class that allows access to Sitecores <c>fieldNames</c> in <see cref="Sitecore.ContentSearch.SitecoreIndexableItem"/> class.</param>
    internal AldevelIndexConfiguration(
      IAldevelReflectionFactory p_AldevelReflectionFactory,
      IAuthenticationManager p_AuthenticationManager,
      IConfigurationValueEncrypter p_ConfigurationValueEncrypter,
      ISiteContextFactory p_SiteContextFactory, 
      IAddComputedIndexFieldAccessor p_AddComputedIndexFieldAccessor)
    {
      // The reflection factory is not checked and may be null; the other dependencies are
      // required.
      Precondition.NotNull(p_AuthenticationManager, () => () => p_AuthenticationManager);
      Precondition.NotNull(p_ConfigurationValueEncrypter, () => () => p_ConfigurationValueEncrypter);
      Precondition.NotNull(p_SiteContextFactory, () => () => p_SiteContextFactory);
      Precondition.NotNull(p_AddComputedIndexFieldAccessor, () => () => p_AddComputedIndexFieldAccessor);

      m_AuthenticationManager = p_AuthenticationManager;
      AldevelReflectionFactory = p_AldevelReflectionFactory;
      m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;
      m_SiteContextFactory = p_SiteContextFactory;
      m_AddComputedIndexFieldAccessor = p_AddComputedIndexFieldAccessor;

      // Defaults are applied last, after the dependencies are set, because the SitecoreUsername
      // default goes through its setter.
      SetDefaultValues();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelIndexConfiguration" /> class.
    /// </summary>
    public AldevelIndexConfiguration()
      : this(new AldevelReflectionFactory(), new AuthenticationManagerWrapper(), new ConfigurationValueEncrypter(), new SiteContextFactoryWrapper(), AddComputedIndexFieldAccessorProvider.GetInstance())
    {
    }

    /// <summary>
    /// Validate this <see cref="AldevelIndexConfiguration"/>
    /// </summary>    
    /// <exception cref="AldevelIndexConfigurationException">If the validation fails raise an exception.</exception>
    public void Validate()
    {
      // A null username makes Regex.IsMatch throw rather than fail here. The username needs
      // exactly one '\' or '/' with text on both sides; for example, "sitecore\admin" passes and
      // "admin" does not.
      if (!s_UsernameRegex.IsMatch(SitecoreUsername))
      {
        throw new AldevelIndexConfigurationException(string.Format("The SitecoreUsername configuration value \"{0}\" is not in a valid format. It should be in the following format : domain\\username.", SitecoreUsername));
      }

      // Credentials are checked before the URL and site name, so bad credentials stop validation
      // first.
      ValidateSitecoreCredentials();
      ValidateUriParameter(ServerUrl, "ServerUrl");
      ValidateSiteName();

      // Values below 1 are raised to 1 with a warning; values 1 to 9 are kept with a warning; 10
      // and above pass quietly.
      if (RequirementsInvalidateDelay < MINIMUM_REQUIREMENTS_INVALIDATE_DELAY)
      {
        s_Logger.Warn(
          string.Format(
            "The \"RequirementsInvalidateDelay\" must be greater or equal to {0}. The minimum value will be used instead.",
            MINIMUM_REQUIREMENTS_INVALIDATE_DELAY));
        RequirementsInvalidateDelay = MINIMUM_REQUIREMENTS_INVALIDATE_DELAY;
      }
      else if (RequirementsInvalidateDelay < WARNING_THRESHOLD_REQUIREMENTS_INVALIDATE_DELAY)
      {
        s_Logger.Warn(
          string.Format(
            "The \"RequirementsInvalidateDelay\" is set to a low value, which can cause performance issues. Consider setting it to a value higher than {0}. Default value is {1}.",
            WARNING_THRESHOLD_REQUIREMENTS_INVALIDATE_DELAY,
            AldevelIndexConfigurationDefaultValues.DEFAULT_REQUIREMENTS_INVALIDATE_DELAY));
      }
    }

    /// <summary>
    /// Validate if a string contains a valid URI.
    /// </summary>
    /// <param name="p_Uri">The URI to validate.</param>
    /// <param name="p_ParameterName">Name of the parameter being tested.</param>
    private void ValidateUriParameter(string p_Uri, string p_ParameterName)
    {
      Uri uriResult;
      // An empty URL is allowed; only a value that is set but not absolute fails.
      if (!string.IsNullOrEmpty(p_Uri) && !Uri.TryCreate(p_Uri, UriKind.Absolute, out uriResult))
      {
        throw new AldevelIndexConfigurationException(string.Format("The {0} configuration value \"{1}\" is not a valid URI.", p_ParameterName, p_Uri));
      }
    }

    /// <summary>
    /// Validate the Sitecore username and password with <see cref="Membership" />.
    /// <para>If that account is not a Sitecore local user, then the username must contain the domain.</para>
    /// </summary>
    /// <exception cref="AldevelIndexConfigurationException">If the Sitecore credentials' validation fails raise an exception.</exception>
    private void ValidateSitecoreCredentials()
    {
      // Relies on SecurityConfiguration being non-null, which SetDefaultValues ensures unless it
      // is later set to null.
      if (this.SecurityConfiguration.SkipSitecoreLoginCheck || DisableSourceCreation)
      {
        s_Logger.Info("Validation of the Sitecore authentication process is disabled. Skipping Sitecore credentials check.");
        return;
      }
      if (string.IsNullOrEmpty(SitecoreUsername) || string.IsNullOrEmpty(SitecorePassword))
      {
        throw new AldevelIndexConfigurationException("Either the SitecoreUsername or SitecorePassword configuration value not set. Please enter valid credentials.");
      }
      try
      {
        // A rejected login throws, but an HttpException while checking only logs a warning and
        // validation goes on.
        if (!m_AuthenticationManager.ValidateCredentials(SitecoreUsername, SitecorePassword))
        {
          throw new AldevelIndexConfigurationException("Either the SitecoreUsername or SitecorePassword configuration value is invalid. Please enter valid credentials.");
        }
      }
      catch (HttpException httpException)
      {
        s_Logger.Warn("Unable to validate the Sitecore credentials. You can disable this validation using the \"SkipSitecoreLoginCheck\" configuration element. But, be aware that wrong Sitecore credentials will prevent the permissions from being applied correctly on indexed documents.", httpException);
      }
    }

    /// <summary>
    /// Validate if the site name property value is the name of an existing Sitecore site.
    /// </summary>
    private void ValidateSiteName()
    {
      if (SkipSiteNameValidation)
      {
        s_Logger.Info("Validation of the Site name is disabled. Skipping Site name validation.");
        return;
      }

      try
      {
        // A missing site only logs a warning and does not stop validation.
        if (m_SiteContextFactory.GetSiteContext(SiteName) == null)
        {
          s_Logger.Warn("The site \"{0}\" does not exist and it prevents the Aldevel security provider from resolving permissions. Please verify the \"/configuration/sitecore/aldevel/defaultIndexConfiguration/siteName\" configuration element. After fixing the site name, make sure to reindex at least one item to update the security provider's configuration.", SiteName);
        }
      }
      catch (HttpException httpException)
      {
        s_Logger.Warn("Unable to validate the Sitecore website. You can disable this validation using the \"SkipSiteNameValidation\" configuration element. But, be aware that using an invalid site name will prevent the Aldevel security provider from resolving permissions.", httpException);
      }
    }

    /// <summary>
    /// Set default property values for the instance's public fields.
    /// </summary>
    private void SetDefaultValues()
    {
      SiteName = "website";
      ShortenUrls = false;
      // DocumentOptions comes from the Sitecore base class and is given a fresh builder for each
      // instance.
      DocumentOptions = new DocumentBuilderOptions();
      MaximumIndexingConnections = AldevelIndexConfigurationDefaultValues.DEFAULT_MAXIMUM_INDEXING_CONNECTIONS;
      MaximumExpandingPermissionsConnections = AldevelIndexConfigurationDefaultValues.DEFAULT_MAXIMUM_EXPANDING_PERMISSIONS_CONNECTIONS;
      MultipleValueSeparator = ";";
      SitecoreUsername = "sitecore\\admin";
      FieldsBatchSize = AldevelIndexConfigurationDefaultValues.DEFAULT_FIELDS_BATCH_SIZE;
      QueueCompressionThresholdInBytes = 1024;
      ForceDeleteExcludedItems = false;
      PushPermissionsOnRebuild = false;
      ForeignKeysConfiguration = new ForeignKeysConfiguration();
      FormsAuthConfiguration = new FormsAuthConfiguration();
      QueryConfiguration = new QueryConfiguration();
      SecurityConfiguration = new SecurityConfiguration();
      IndexAnalyticsFields = true;
      IndexAldevelFields = true;
      DisableSourceCreation = false;
    }
  }
}
