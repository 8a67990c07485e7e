/*
 * Supplies an IIndexCustodian, preferring IndexCustodianWrapper from Aldevel.Framework.Specific
 * when the reflection factory can create it. Otherwise it constructs the IndexCustodianWrapper
 * referenced directly here.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class IndexCustodianTypeHandler : BaseCreateInstanceTypeHandler<IIndexCustodian>
  {
    #region Public methods

    public IndexCustodianTypeHandler() : this(new AldevelReflectionFactory())
    {
    }

    internal IndexCustodianTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IIndexCustodian CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      // No arguments are forwarded here, so the specific type is built through whatever path the
      // reflection factory takes for an empty argument list.
      var specificInstance = CreateSpecificTypeInstance("Aldevel.Framework.ContentSearch.IndexCustodianWrapper, Aldevel.Framework.Specific");

      return specificInstance ?? new IndexCustodianWrapper();
    }

    #endregion
  }
}
