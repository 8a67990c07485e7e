/*
 * Hands out IAnalyticsSettings instances built by an object factory, the current global factory
 * unless another is passed.
 */
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics
{
  public static class AnalyticsSettingsProvider
  {
    /// <summary>
    /// Runs once before first use, so the type handler is registered on the current factory before
    /// any GetInstance call reaches it.
    /// </summary>
    static AnalyticsSettingsProvider()
    {
      Aldevel.Framework.ObjectFactory.ObjectFactory.Current.RegisterTypeHandler<IAnalyticsSettings>(
        new AnalyticsSettingsProviderTypeHandler());
    }

    public static IAnalyticsSettings GetInstance()
    {
      return GetInstance(Aldevel.Framework.ObjectFactory.ObjectFactory.Current);
    }

    public static IAnalyticsSettings GetInstance(IObjectFactory p_ObjectFactory)
    {
      Precondition.NotNull(() => p_ObjectFactory);

      return p_ObjectFactory.CreateInstance<IAnalyticsSettings>();
    }
  }
}
