/*
 * Builds job options by passing the job name, category, site name, target object, method name and
 * parameters unchanged to a new JobOptionsWrapper.
 */
namespace Aldevel.Framework.Jobs
{
  public class JobOptionsFactory : IJobOptionsFactory
  {
    public IJobOptions CreateJobOptions( string p_JobName, string p_Category, string p_SiteName, object p_Object, string p_MethodName, object[] p_Parameters )
    {
      return new JobOptionsWrapper( p_JobName, p_Category, p_SiteName, p_Object, p_MethodName, p_Parameters );
    }
  }
}
