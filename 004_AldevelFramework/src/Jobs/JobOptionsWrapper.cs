/*
 * Builds Sitecore JobOptions from a job name, category, site, target object, method name and
 * arguments. Category and site are exposed through IJobOptions.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Jobs
{
   public class JobOptionsWrapper : IJobOptions
   {
      public string Category => m_JobOptions.Category;
      public string SiteName => m_JobOptions.SiteName;

      private readonly Sitecore.Jobs.JobOptions m_JobOptions;

      /// <summary>
      /// Exposes the raw Sitecore options, so callers can start a Sitecore job with them.
      /// </summary>
      public Sitecore.Jobs.JobOptions JobOptions => m_JobOptions;

      public JobOptionsWrapper(string p_JobName, string p_Category, string p_SiteName, object p_Object, string p_MethodName, object[] p_Parameters)
      {
         m_JobOptions = new Sitecore.Jobs.JobOptions(p_JobName, p_Category, p_SiteName, p_Object, p_MethodName, p_Parameters);
      }
   }
}
