/*
 * Builds IProviderUpdateContext instances for the object factory from exactly two arguments: an
 * ISearchIndex and an IIndexCommunication, in that order. It first asks the base class to create
 * the type named by an assembly-qualified string. When that yields null, it constructs
 * ProviderUpdateContext directly from the same arguments.
 */
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Utils
{
  /// <summary>
  /// Creates provider update contexts, preferring a version-specific implementation when one is available
  /// and otherwise instantiating a ProviderUpdateContext.
  /// </summary>
  public class ProviderUpdateContextTypeHandler : BaseCreateInstanceTypeHandler<IProviderUpdateContext>
  {
    #region Constructor

    public ProviderUpdateContextTypeHandler() : this(new AldevelReflectionFactory())
    {
    }

    internal ProviderUpdateContextTypeHandler(IAldevelReflectionFactory p_ReflectionFactory) : base(p_ReflectionFactory)
    {
    }

    #endregion

    /// <summary>
    /// Creates the instance.
    /// </summary>
    /// <param name="p_SitecoreFeaturesResolver">The sitecore features resolver.</param>
    /// <param name="p_Arguments">The p_Arguments.</param>
    public override IProviderUpdateContext CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(p_SitecoreFeaturesResolver, ()=>p_SitecoreFeaturesResolver);
      // The checks run from broad to specific: the array is non-empty, it has exactly two
      // elements, then each position has the right type. An argument list given in reverse order
      // therefore fails at the position-0 type check.
      Precondition.NotEmpty(p_Arguments, () => p_Arguments);
      Precondition.IsTrue(p_Arguments.Length == 2, string.Format("Two arguments of the following types are expected. 0:{0}, 1:{1}.", typeof(ISearchIndex).FullName, typeof(IIndexCommunication).FullName));
      Precondition.InstanceOf<ISearchIndex>(p_Arguments[0], () => p_Arguments[0]);
      Precondition.InstanceOf<IIndexCommunication>(p_Arguments[1], () => p_Arguments[1]);

      IProviderUpdateContext specificTypeInstance = CreateSpecificTypeInstance(
        "Aldevel.SearchProvider81u2.ProviderUpdateContext81u2, Aldevel.SearchProvider81u2", p_Arguments);

      // When CreateSpecificTypeInstance returns null, control falls through to the default
      // implementation, which receives the two arguments cast to the types already checked above.
      if (specificTypeInstance != null)
      {
        return specificTypeInstance;
      }

      return new ProviderUpdateContext((ISearchIndex)p_Arguments[0], (IIndexCommunication)p_Arguments[1]);
    }
  }
}
