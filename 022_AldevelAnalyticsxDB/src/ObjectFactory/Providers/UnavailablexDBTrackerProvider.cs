/*
 * Supplies ITracker objects through one shared provider instance, which the static constructor
 * builds once from the global object factory and an UnavailablexDBTrackerTypeHandler.
 */
using Aldevel.Analytics.xDB.ObjectFactory.TypeHandlers;
using Aldevel.Framework.ObjectFactory;
using Sitecore.Analytics;

namespace Aldevel.Analytics.xDB.ObjectFactory.Providers {
  public class UnavailablexDBTrackerProvider : BaseInstanceProvider<Sitecore.Analytics.ITracker> {
    private static readonly UnavailablexDBTrackerProvider s_Current;

    static UnavailablexDBTrackerProvider() {
      s_Current = new UnavailablexDBTrackerProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current,
        new UnavailablexDBTrackerTypeHandler());
    }

    public UnavailablexDBTrackerProvider(IObjectFactory p_ObjectFactory,
      ICreateInstanceTypeHandler<Sitecore.Analytics.ITracker> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler) {
    }

    /// <summary>
    ///   Gets the instance.
    /// </summary>
    public static Sitecore.Analytics.ITracker GetInstance() {
      // An empty argument array is enough because UnavailablexDBTrackerTypeHandler ignores its
      // arguments and creates the tracker with an empty array of its own.
      return s_Current.CreateInstance(new object[0]);
    }
  }
}
