/*
 * Supplies an IPageMode, preferring PageModeWrapper from Aldevel.Framework.Specific when
 * reflection produces one. Otherwise it constructs the PageModeWrapper referenced directly here.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class PageModeTypeHandler : BaseCreateInstanceTypeHandler<IPageMode>
  {
    #region Public methods

    public PageModeTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    internal PageModeTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IPageMode CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      var specificInstance = CreateSpecificTypeInstance("Aldevel.Framework.Utils.PageModeWrapper, Aldevel.Framework.Specific");

      // The fallback needs no arguments, and the caller's p_Arguments are not used on either path.
      return specificInstance ?? new PageModeWrapper();
    }

    #endregion
  }
}
