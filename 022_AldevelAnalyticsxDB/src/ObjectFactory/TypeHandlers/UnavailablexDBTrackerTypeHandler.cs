using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
using Sitecore.Analytics;

namespace Aldevel.Analytics.xDB.ObjectFactory.TypeHandlers {
  public class UnavailablexDBTrackerTypeHandler : BaseCreateInstanceTypeHandler<Sitecore.Analytics.ITracker> {
    public UnavailablexDBTrackerTypeHandler()
      : this(new AldevelReflectionFactory()) {
    }

    internal UnavailablexDBTrackerTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory) {
    }

    public override Sitecore.Analytics.ITracker CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver,
      object[] p_Arguments) {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => () => p_SitecoreFeaturesResolver);

      // The type is loaded by name from the Specific assembly; when that yields null, the local
      // UnavailablexDBTracker is built instead.
      var unavailablexDbTracker = CreateSpecificTypeInstance("Aldevel.Analytics.xDB.UnavailablexDBTracker, Aldevel.Analytics.xDB.Specific", new object[0]);

      // Notice the use of the ?? operator here. This tells the compiler that in case the 
      // left hand value of this operator is null, it should then use the value at the right of it.
      return unavailablexDbTracker ?? new UnavailablexDBTracker();
    }
  }
}
