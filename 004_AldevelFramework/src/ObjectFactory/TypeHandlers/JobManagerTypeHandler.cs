/*
 * Supplies an IJobManager, preferring JobManagerWrapper from Aldevel.Framework.Specific when the
 * reflection factory can create it. Otherwise it uses the JobManagerWrapper referenced directly
 * here.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class JobManagerTypeHandler : BaseCreateInstanceTypeHandler<IJobManager>
  {
    #region Public methods

    public JobManagerTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    internal JobManagerTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IJobManager CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      var specificInstance = CreateSpecificTypeInstance("Aldevel.Framework.Jobs.JobManagerWrapper, Aldevel.Framework.Specific");
      // The caller's arguments are ignored on both paths, and any null from reflection leads to
      // the direct wrapper.
      return specificInstance ?? new JobManagerWrapper();
    }

    #endregion
  }
}
