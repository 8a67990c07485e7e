namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>Represents the values of the Aldevel cloud organization configuration.</summary>
  public class AldevelCloudOrganizationConfigurationValues
  {
    /// <summary>
    /// Gets or sets the API key.
    /// </summary>
    public string ApiKey { get; set; }

    /// <summary>
    /// Gets or sets the search API key.
    /// </summary>
    public string SearchApiKey { get; set; }

    /// <summary>
    /// Gets or sets the URL of the endpoint.
    /// </summary>
    public string EndpointUrl { get; set; }

    /// <summary>
    /// Gets or sets the URL of the indexing endpoint.
    /// </summary>
    public string IndexingEndpointUrl { get; set; }

    /// <summary>
    /// Gets or sets the index location configuration.
    /// </summary>
    public IndexLocationConfigurationValues IndexLocationConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the organization ID.
    /// </summary>
    public string OrganizationId { get; set; }
  }
}
