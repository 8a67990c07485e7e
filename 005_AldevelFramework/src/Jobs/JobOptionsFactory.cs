/*
 * Builds IJobOptions, always as JobOptionsWrapper93, the one type that JobManagerWrapper.Start
 * accepts.
 */
namespace Aldevel.Framework.Jobs
{
  public class JobOptionsFactory : IJobOptionsFactory
  {
    public IJobOptions CreateJobOptions(string p_JobName, string p_Category, string p_SiteName, object p_Object, string p_MethodName, object[] p_Parameters)
    {
      return new JobOptionsWrapper93(p_JobName, p_Category, p_SiteName, p_Object, p_MethodName, p_Parameters);
    }
  }
}
