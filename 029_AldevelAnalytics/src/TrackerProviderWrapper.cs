/*
 * Instance wrapper over the static TrackerProvider, so code holding ITrackerProviderWrapper can be
 * given another implementation; both overloads still return null when no tracker is built.
 */
using Aldevel.Framework.ObjectFactory;

namespace Aldevel.Analytics
{
  public class TrackerProviderWrapper : ITrackerProviderWrapper
  {
    public ITracker GetTracker()
    {
      return TrackerProvider.GetTracker();
    }

    public ITracker GetTracker(IObjectFactory p_ObjectFactory)
    {
      return TrackerProvider.GetTracker(p_ObjectFactory);
    }
  }
}
