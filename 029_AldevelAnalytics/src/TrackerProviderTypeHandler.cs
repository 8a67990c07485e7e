/*
 * Tells the object factory how to build an ITracker by trying two wrapper types by
 * assembly-qualified name, the xDB one first and the Dms one as a fallback.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics
{
  public class TrackerProviderTypeHandler : BaseCreateInstanceTypeHandler<ITracker>
  {
    public TrackerProviderTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    public TrackerProviderTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override ITracker CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver,
      object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      ITracker tracker = CreateSpecificTypeInstance("Aldevel.Analytics.xDB.xDBTrackerWrapper, Aldevel.Analytics.xDB",
        p_Arguments);

      // If the xDB attempt yields null, the Dms wrapper is tried with the same arguments; if that
      // is null too, null is returned to the factory.
      return tracker ?? CreateSpecificTypeInstance("Aldevel.Analytics.Dms.DmsTrackerWrapper, Aldevel.Analytics.Dms",
        p_Arguments);
    }
  }
}
