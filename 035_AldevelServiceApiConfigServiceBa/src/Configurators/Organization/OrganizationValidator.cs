/*
 * Normalizes and checks organization models. EnsureIsValid starts from CreateEmpty and, for a
 * non-null model, passes each string through OrEmpty and replaces a null source creation flag with
 * false. Validate rejects a null model, a model whose ContainsValues is false, and a model that
 * gives some but not all of the organization id, API key and search API key.
 */
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  internal class OrganizationValidator : IModelValidator<OrganizationConfigurationValues>
  {
    public OrganizationConfigurationValues EnsureIsValid(OrganizationConfigurationValues p_Model)
    {
      var values = OrganizationConfigurationValues.CreateEmpty();

      // A null model returns the CreateEmpty result unchanged.
      if (p_Model != null) 
      {
        values.ApiKey = p_Model.ApiKey.OrEmpty();
        values.IndexingEndpointUrl = p_Model.IndexingEndpointUrl.OrEmpty();
        values.OrganizationId = p_Model.OrganizationId.OrEmpty();
        values.PlatformEndpointUrl = p_Model.PlatformEndpointUrl.OrEmpty();
        values.SearchApiKey = p_Model.SearchApiKey.OrEmpty();
        values.UsageAnalyticsEndpointUrl = p_Model.UsageAnalyticsEndpointUrl.OrEmpty();
        values.DisableSourceCreation = p_Model.DisableSourceCreation ?? false;
      }

      return values;
    }

    public void Validate(OrganizationConfigurationValues p_Model)
    {
      if (p_Model == null)
      {
        throw new InvalidApiModelException("The provided organization configuration is invalid.");
      }

      // This emptiness check runs before the credential rule.
      if (!p_Model.ContainsValues)
      {
        throw new InvalidApiModelException("The provided organization configuration is empty.");
      }

      var organizationNotEmpty = !string.IsNullOrEmpty(p_Model.OrganizationId);
      var apiKeyNotEmpty = !string.IsNullOrEmpty(p_Model.ApiKey);
      var searchApiKeyNotEmpty = !string.IsNullOrEmpty(p_Model.SearchApiKey);

      var hasParameter = organizationNotEmpty || apiKeyNotEmpty || searchApiKeyNotEmpty;
      var hasAllParameter = organizationNotEmpty && apiKeyNotEmpty && searchApiKeyNotEmpty;

      // For example, OrganizationId "org1" alone throws here, while a request carrying only an
      // endpoint URL and none of the three keys passes.
      if (hasParameter && !hasAllParameter)
      {
        const string ERROR_MESSAGE = "The \"organizationId\", \"apiKey\" and \"searchApiKey\" properties must be provided on the same request.";
        throw new InvalidApiModelException(ERROR_MESSAGE);
      }
    }
  }
}
