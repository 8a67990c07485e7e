namespace Aldevel.Framework.Configuration
{
   using System;

   using Aldevel.Framework.CNL;
   using Aldevel.Framework.Security;

   /// <summary>
   /// Represents REST endpoint configuration.
   /// </summary>
   public class RestEndpointConfiguration
   {
      /// <summary>
      /// Stores the configuration value encrypter.
      /// </summary>
      private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

      /// <summary>
      /// Backing field for the Api Key property.
      /// </summary>
      private IEncryptedConfigurationValue m_ApiKey;
      
      /// <summary>
      /// Gets or sets the api key of the REST endpoint.
      /// </summary>
      public string ApiKey
      {
         get
         {
            // A missing key reads as an empty string rather than null.
            return m_ApiKey?.GetDecryptedValue() ?? "";
         }

         set
         {
            // Trimming happens before encryption, so the stored key never carries surrounding
            // whitespace.
            string trimmedValue = AldevelIndexConfigurationUtilities.TrimValue(value);

            m_ApiKey = new EncryptedConfigurationValue("ApiKey", trimmedValue, m_ConfigurationValueEncrypter);
         }
      }

      /// <summary>
      /// Gets or sets the application secret.
      /// </summary>
      [Obsolete("This attribute has been deprecated and will be removed in a future release.")]
      public string ApplicationSecret
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the asynchronous request timeout.
      /// </summary>
      public TimeSpan RequestTimeout
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the REST endpoint path.
      /// </summary>
      public string RestEndpointPath
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the the period of time a search token is actually valid.
      /// </summary>
      public TimeSpan SearchTokenExpiration
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Uri of the Aldevel Search API.
      /// </summary>
      public string SearchApiUri
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Uri of the Aldevel Analytics Service API.
      /// </summary>
      public string AnalyticsUri
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets a value indicating whether proxy bypassing should be used when possible.
      /// </summary>
      public bool BypassAldevelForSitecoreProxy
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the unique identifier of the Aldevel organization.
      /// </summary>
      public string OrganizationId
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the limit of queries issued by an organization per minute for this Aldevel for Sitecore instance.
      /// </summary>
      [Obsolete("Use \"QueryQuotaPerOrgLimit\" instead.")]
      public int QueryRateLimit
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the limit of queries issued by an organization per minute for this Aldevel for Sitecore instance.
      /// </summary>
      public int QueryQuotaPerOrgLimit
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the limit of suggestions issued by an organization per minute for this Aldevel for Sitecore instance.
      /// </summary>
      public int QuerySuggestQuotaPerOrgLimit
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the maximum amount of time Aldevel should wait in the case of requests going over the quota limit.
      /// </summary>
      public TimeSpan MaximumQueryRateLimitLatency
      {
         get;
         set;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="RestEndpointConfiguration" /> class.
      /// </summary>
      public RestEndpointConfiguration()
         : this(new ConfigurationValueEncrypter())
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="RestEndpointConfiguration"/> class.
      /// </summary>
      public RestEndpointConfiguration(IConfigurationValueEncrypter p_ConfigurationValueEncrypter)
      {
         Precondition.NotNull(p_ConfigurationValueEncrypter, () => p_ConfigurationValueEncrypter);

         m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;

         // Only the latency gets a default; the other timespans stay zero and the strings stay
         // null until configured.
         this.SetDefaultValues();
      }

      /// <summary>
      /// Sets the unencrypted API key.
      /// </summary>
      /// <remarks>
      /// Should only be used by tests and installers.
      /// </remarks>
      public void SetUnencryptedApiKey(string p_ApiKey)
      {
         // The key is stored in plain form and read back through the same getter without
         // decryption.
         m_ApiKey = new UnencryptedConfigurationValue(AldevelIndexConfigurationUtilities.TrimValue(p_ApiKey));
      }

      /// <summary>
      /// Sets the default values.
      /// </summary>
      private void SetDefaultValues()
      {
         this.MaximumQueryRateLimitLatency = RestEndpointConfigurationDefaultValues.MaximumQueryRateLimitLatency;
      }
   }
}
