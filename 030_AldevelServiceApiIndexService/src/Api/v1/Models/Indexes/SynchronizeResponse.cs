namespace Aldevel.Service.Api.IndexService.Api.v1.Models.Indexes
{
    /// <summary>
    /// Synchronize result.
    /// </summary>
    public class SynchronizeResponse : DefaultActionResponse
    {
    }
}
