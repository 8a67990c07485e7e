/*
 * Supplies an IEventManager, preferring EventManagerWrapper from the Aldevel.Framework.Specific
 * assembly when the reflection factory produces it, and otherwise building the EventManagerWrapper
 * type that is referenced directly here.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Events;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class EventManagerTypeHandler : BaseCreateInstanceTypeHandler<IEventManager>
  {
    #region Public methods

    public EventManagerTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    /// <summary>
    /// Lets code in the same assembly pass its own reflection factory instead of the default one.
    /// </summary>
    internal EventManagerTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IEventManager CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      var specificInstance = CreateSpecificTypeInstance("Aldevel.Framework.Events.EventManagerWrapper, Aldevel.Framework.Specific");
      // A null from the reflection path, whether the type could not be built or did not cast,
      // selects the direct fallback.
      return specificInstance ?? new EventManagerWrapper();
    }

    #endregion
  }
}
