using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
using Sitecore.Analytics.Model;

namespace Aldevel.Analytics.xDB.ObjectFactory.TypeHandlers {
  public class PageEventDataTypeHandler : BaseCreateInstanceTypeHandler<IPageEvent> {
    public PageEventDataTypeHandler()
      : this( new AldevelReflectionFactory() ) {
    }

    internal PageEventDataTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory) {
    }

    public override IPageEvent CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver,
      object[] p_Arguments) {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => () => p_SitecoreFeaturesResolver);

      // p_Arguments is passed unchanged to the Specific wrapper's constructor, so its first
      // element must be the PageEventData.
      var pageEventData =CreateSpecificTypeInstance("Aldevel.Analytics.xDB.PageEventDataWrapper, Aldevel.Analytics.xDB.Specific", p_Arguments);

      // Notice the use of the ?? operator here. This tells the compiler that in case the 
      // left hand value of this operator is null, it should then use the value at the right of it.
      return pageEventData ?? new PageEventDataWrapper(p_Arguments.First() as PageEventData);
    }
  }
}
