/*
 * The two rebuild states an index can report: idle or rebuilding.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  public enum RebuildStatus
  {
    Idle,
    Rebuilding
  }
}
