/*
 * Two empty response types that reuse the default action response shape unchanged.
 */
namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Internal
{
    public class SmartPublishResponse : DefaultActionResponse
    {

    }

   public class RepublishResponse : DefaultActionResponse
    {

    }
}
