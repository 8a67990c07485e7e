using System;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  /// <summary>
  /// Contains the data to configure the Aldevel Organization configuration.
  /// </summary>
  internal class OrganizationConfigurationValues
  {
    /// <summary>
    /// The organization id.
    /// </summary>
    public string OrganizationId { get; set; }

    /// <summary>
    /// The API key.
    /// </summary>
    public string ApiKey { get; set; }

    /// <summary>
    /// The search API key.
    /// </summary>
    public string SearchApiKey { get; set; }

    /// <summary>
    /// The service endpoint URL.
    /// </summary>
    public string PlatformEndpointUrl { get; set; }

    /// <summary>
    /// The indexing service endpoint URL.
    /// </summary>
    public string IndexingEndpointUrl { get; set; }

    /// <summary>
    /// The analytics service endpoint URL.
    /// </summary>
    public string UsageAnalyticsEndpointUrl { get; set; }

    /// <summary>
    /// The API endpoint URL.
    /// </summary>
    public string ApiEndpointUrl { get; set; }

    /// <summary>
    /// If true, disables the automatic source creation during an indexing operation.
    /// </summary>
    public bool? DisableSourceCreation { get; set; }

    /// <summary>
    /// The Push API upload URL.
    /// </summary>
    public string PushApiUploadUrl { get; set; }

    /// <summary>
    /// Indicates whether the object contains values or not.
    /// </summary>
    public bool ContainsValues
    {
      // DisableSourceCreation is left out, so an instance with only that flag set reports no
      // values.
      get
      {
        return ContainsOrganizationConfigurationValues || ContainsUrlValues || ContainsPushApiUploadUrl;
      }
    }

    /// <summary>
    /// Every string is empty instead of null. Because
    /// OrganizationConfigurationValuesXmlHandler.Update writes non-null keys and ids, passing this
    /// to it stores empty ApiKey, OrganizationId and SearchApiKey.
    /// </summary>
    internal static OrganizationConfigurationValues CreateEmpty()
    {
      return new OrganizationConfigurationValues
      {
        ApiKey = String.Empty,
        IndexingEndpointUrl = String.Empty,
        OrganizationId = String.Empty,
        PlatformEndpointUrl = String.Empty,
        SearchApiKey = String.Empty,
        UsageAnalyticsEndpointUrl = String.Empty,
        ApiEndpointUrl = String.Empty,
        PushApiUploadUrl = String.Empty,
        DisableSourceCreation = false
      };
    }


    private bool ContainsOrganizationConfigurationValues
    {
      get
      {
        // An empty string counts as absent, but whitespace-only text counts as a value.
        return !String.IsNullOrEmpty(OrganizationId) || !String.IsNullOrEmpty(ApiKey) || !String.IsNullOrEmpty(SearchApiKey);
      }
    }

    private bool ContainsUrlValues
    {
      get
      {
        return !String.IsNullOrEmpty(PlatformEndpointUrl) || !String.IsNullOrEmpty(IndexingEndpointUrl) ||
               !String.IsNullOrEmpty(UsageAnalyticsEndpointUrl) || !String.IsNullOrEmpty(ApiEndpointUrl);
      }
    }

    private bool ContainsPushApiUploadUrl
    {
      get { return !String.IsNullOrEmpty(PushApiUploadUrl); }
    }
  }
}
