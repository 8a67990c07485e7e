/*
 * Supplies an IUrlUtilities by first trying UrlUtilities from the Aldevel.SearchProvider assembly,
 * passing it the caller's arguments. If that yields null, the handler calls a replaceable static
 * generator, which by default builds this assembly's UrlUtilities.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class UrlUtilitiesTypeHandler : BaseCreateInstanceTypeHandler<IUrlUtilities>
  {
    /// <summary>
    /// The generator is static, so replacing it changes the fallback for every handler instance in
    /// the process.
    /// </summary>
    private static Func<IUrlUtilities> s_DefaultInstanceGeneration = () => new UrlUtilities();

    #region Constructors

    public UrlUtilitiesTypeHandler() : this(new AldevelReflectionFactory())
    {
    }

    public UrlUtilitiesTypeHandler(IAldevelReflectionFactory p_ReflectionFactory) : base(p_ReflectionFactory)
    {
    }

    #endregion

    #region Public methods

    public override IUrlUtilities CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      // Unlike most sibling handlers, this one forwards p_Arguments to the reflected constructor.
      var specificInstance = CreateSpecificTypeInstance("Aldevel.SearchProvider.Utils.UrlUtilities, Aldevel.SearchProvider", p_Arguments);

      return specificInstance ?? s_DefaultInstanceGeneration();
    }

    /// <summary>
    /// The new generator takes effect on the next CreateInstance call whose reflection attempt
    /// returns null.
    /// </summary>
    internal static void SetDefaultInstanceGenerator(Func<IUrlUtilities> p_DefaultInstanceGenerator)
    {
      s_DefaultInstanceGeneration = p_DefaultInstanceGenerator;
    }

    #endregion
  }
}
