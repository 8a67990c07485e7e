/*
 * Supplies an IJobOptionsFactory, preferring JobOptionsFactory from Aldevel.Framework.Specific
 * when the reflection factory can create it. Otherwise it builds the JobOptionsFactory type
 * referenced directly here.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class JobOptionsFactoryTypeHandler : BaseCreateInstanceTypeHandler<IJobOptionsFactory>
  {
    #region Public methods

    public JobOptionsFactoryTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    internal JobOptionsFactoryTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IJobOptionsFactory CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      // Only the type name is passed, so the caller's p_Arguments play no part in the reflection
      // attempt or in the fallback.
      var specificInstance = CreateSpecificTypeInstance("Aldevel.Framework.Jobs.JobOptionsFactory, Aldevel.Framework.Specific");

      return specificInstance ?? new JobOptionsFactory();
    }

    #endregion
  }
}
