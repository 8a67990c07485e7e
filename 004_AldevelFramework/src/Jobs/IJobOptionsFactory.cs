/*
 * Builds job options from a job name, category, site, and the object, method name and parameters
 * to call.
 */
namespace Aldevel.Framework.Jobs
{
  public interface IJobOptionsFactory
  {
    IJobOptions CreateJobOptions( string p_JobName, string p_Category, string p_SiteName, object p_Object, string p_MethodName, object[] p_Parameters );
  }
}
