/*
 * Supplies an ITracker, either directly or through a given IObjectFactory.
 */
using Aldevel.Framework.ObjectFactory;

namespace Aldevel.Analytics
{
    public interface ITrackerProviderWrapper
    {
        ITracker GetTracker();

        ITracker GetTracker(IObjectFactory p_ObjectFactory);
    }
}
