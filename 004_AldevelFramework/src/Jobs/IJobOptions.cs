/*
 * Options for a job: its category and the site name.
 */
namespace Aldevel.Framework.Jobs
{
  public interface IJobOptions
  {
    string Category { get; }

    string SiteName { get; }
  }
}
