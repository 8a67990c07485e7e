/*
 * Converts Sitecore job states into this framework's JobState enum, one for one.
 */
namespace Aldevel.Framework.Jobs
{
   public static class JobStateUtilities
   {
      public static JobState Parse(Sitecore.Jobs.JobState p_State)
      {
         switch (p_State)
         {
            case Sitecore.Jobs.JobState.Initializing:
               return JobState.Initializing;

            case Sitecore.Jobs.JobState.Queued:
               return JobState.Queued;

            case Sitecore.Jobs.JobState.Running:
               return JobState.Running;

            case Sitecore.Jobs.JobState.Finished:
               return JobState.Finished;

            case Sitecore.Jobs.JobState.Unknown:
               return JobState.Unknown;

            // Any Sitecore state not listed above also maps to Unknown, so the conversion never
            // throws.
            default:
               return JobState.Unknown;
         }
      }
   }
}
