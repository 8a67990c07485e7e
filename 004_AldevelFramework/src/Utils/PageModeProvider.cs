using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Provider class used to inject mock objects of the IPageMode
  /// </summary>
  public class PageModeProvider : BaseInstanceProvider<IPageMode>
  {
    private static readonly PageModeProvider s_Current;

    static PageModeProvider()
    {
      // One shared provider built from the global object factory, so a mock registered there
      // replaces the real IPageMode.
      s_Current = new PageModeProvider(ObjectFactory.ObjectFactory.Current, new PageModeTypeHandler());
    }

    /// <summary>
    /// Creates a new instance of PageModeProvider specific for the application
    /// </summary>
    /// <param name="p_ObjectFactory">Object factory for the injection of mock objects of IPageModeProvider</param>
    public PageModeProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IPageMode> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler)
    {
    }

    /// <summary>
    /// Returns an instance of the IPageMode object
    /// </summary>
    public static IPageMode GetInstance()
    {
      // Creates an instance through the provider on each call.
      return s_Current.CreateInstance();
    }
  }
}
