using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Security;

namespace Aldevel.Framework.Configuration
{
  /// <summary>This class contains the Aldevel Cloud platform configuration.</summary>
  public class CloudPlatformConfiguration
  {
    /// <summary>
    /// The encrypter responsible for encrypting and decrypting the security providers.
    /// </summary>
    private readonly IConfigurationValueEncrypter m_Encrypter;

    /// <summary>The API key.</summary>
    private IEncryptedConfigurationValue m_ApiKey;

    /// <summary>The search API key.</summary>
    private IEncryptedConfigurationValue m_SearchApiKey;

    /// <summary>The master key used for indexing and querying.</summary>
    public string ApiKey
    {
      // A key that was never set reads as an empty string rather than null, so comparisons and
      // hashing never see null.
      get { return m_ApiKey?.GetDecryptedValue() ?? ""; }
      set
      {
        // Only leading or trailing line breaks are stripped, so keys pasted on their own line in
        // XML still match; inner spaces are kept.
        var trimmedApiKey = AldevelIndexConfigurationUtilities.TrimValue(value);
        // Each assignment replaces the wrapper, and the name passed identifies which value the
        // encrypter handles.
        m_ApiKey = new EncryptedConfigurationValue("ApiKey", trimmedApiKey, m_Encrypter);
      }
    }

    /// <summary>The key to use when requesting queries.</summary>
    public string SearchApiKey
    {
      // Same rule as ApiKey: an unset search key reads as an empty string.
      get { return m_SearchApiKey?.GetDecryptedValue() ?? ""; }
      set
      {
        // Trimmed the same way as ApiKey before being wrapped for encryption.
        var trimmedApiKey = AldevelIndexConfigurationUtilities.TrimValue(value);
        m_SearchApiKey = new EncryptedConfigurationValue(
          "SearchApiKey",
          trimmedApiKey,
          m_Encrypter);
      }
    }

    /// <summary>The organization id.</summary>
    public string OrganizationId { get; set; }

    /// <summary>The platform's URI for querying.</summary>
    public string CloudPlatformUri { get; set; }

    /// <summary>The platform's endpoint URI for indexing.</summary>
    public string IndexingEndpointUri { get; set; }

    /// <summary>The platform's general (administration) URI.</summary>
    public string CloudGeneralPlatformUri { get; set; }

    /// <summary>Initializes a new instance of the <see cref="CloudPlatformConfiguration" /> class.</summary>
    public CloudPlatformConfiguration()
      : this(new ConfigurationValueEncrypter())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudPlatformConfiguration" /> class.
    /// </summary>
    /// <param name="p_ConfigurationValueEncrypter"></param>
    /// <exception cref="ArgumentNullException">Thrown when any argument is <see langword="null" />.</exception>
    public CloudPlatformConfiguration(IConfigurationValueEncrypter p_ConfigurationValueEncrypter)
    {
      // The encrypter is required because every key assignment after construction uses it.
      Precondition.NotNull(
        p_ConfigurationValueEncrypter,
        () => (() => p_ConfigurationValueEncrypter));

      m_Encrypter = p_ConfigurationValueEncrypter;
    }

    /// <summary>Set the value of the unencrypted security provider.</summary>
    /// <param name="p_ApiKey">The unencrypted security provider.</param>
    public void SetUnencryptedApiKey(string p_ApiKey)
    {
      // Stores the key without going through the encrypter, and replaces any encrypted value set
      // before.
      m_ApiKey = new UnencryptedConfigurationValue(AldevelIndexConfigurationUtilities.TrimValue(p_ApiKey));
    }

    /// <inheritdoc />
    public override bool Equals(Object p_Obj)
    {
      // Any object that is not a CloudPlatformConfiguration becomes null here and so compares
      // unequal.
      return Equals(p_Obj as CloudPlatformConfiguration);
    }

    /// <summary>Indicates whether his configuration equals another configuration.</summary>
    /// <param name="p_Other">The configuration to compare to.</param>
    /// <returns>true if both configurations are the same false otherwise.</returns>
    public bool Equals(CloudPlatformConfiguration p_Other)
    {
      if (p_Other == null)
      {
        return false;
      }

      // Keys are compared by their decrypted values, so one encrypted and one unencrypted copy of
      // the same key are equal.
      return OrganizationId == p_Other.OrganizationId
             && AreUrisTheSame(p_Other)
             && AreApiKeysTheSame(p_Other);
    }

    private bool AreUrisTheSame(CloudPlatformConfiguration p_Other)
    {
      return
        CloudPlatformUri == p_Other.CloudPlatformUri
        && IndexingEndpointUri == p_Other.IndexingEndpointUri;
    }

    private bool AreApiKeysTheSame(CloudPlatformConfiguration p_Other)
    {
      return
        ApiKey == p_Other.ApiKey
        && SearchApiKey == p_Other.SearchApiKey;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
      // XOR of the parts stays consistent with Equals because the same five values are compared
      // there; null URIs and ids hash like empty strings.
      return
        (CloudPlatformUri ?? "").GetHashCode()
        ^ (IndexingEndpointUri ?? "").GetHashCode()
        ^ (OrganizationId ?? "").GetHashCode()
        ^ (ApiKey ?? "").GetHashCode()
        ^ (SearchApiKey ?? "").GetHashCode();
    }
  }
}
