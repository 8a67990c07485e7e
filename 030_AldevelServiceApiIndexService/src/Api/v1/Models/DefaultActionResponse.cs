/*
 * Empty subclass that re-exposes the framework default action response under the v1 models
 * namespace.
 */
namespace Aldevel.Service.Api.IndexService.Api.v1.Models
{
    public class DefaultActionResponse : Framework.Models.DefaultActionResponse
    {
    }
}
