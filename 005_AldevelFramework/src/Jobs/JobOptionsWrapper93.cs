/*
 * Holds a Sitecore DefaultJobOptions built once from job name, category, site, target object,
 * method name and parameters; callers read category and site through IJobOptions, and
 * JobManagerWrapper starts jobs from JobOptions.
 */
using Aldevel.Framework;
using Sitecore.Jobs;

namespace Aldevel.Framework.Jobs
{
  public class JobOptionsWrapper93 : IJobOptions
  {
    private readonly DefaultJobOptions m_JobOptions;

    public string Category => m_JobOptions.Category;

    public string SiteName => m_JobOptions.SiteName;

    public DefaultJobOptions JobOptions => m_JobOptions;

    public JobOptionsWrapper93(string p_JobName, string p_Category, string p_SiteName, object p_Object, string p_MethodName, object[] p_Parameters)
    {
      m_JobOptions = new DefaultJobOptions(p_JobName, p_Category, p_SiteName, p_Object, p_MethodName, p_Parameters);
    }
  }
}
