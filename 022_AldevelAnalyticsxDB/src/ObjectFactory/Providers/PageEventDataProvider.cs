/*
 * Builds IPageEvent objects from PageEventData through one shared provider instance, which the
 * static constructor sets up with the global object factory and a PageEventDataTypeHandler.
 */
using Aldevel.Analytics.xDB.ObjectFactory.TypeHandlers;
using Aldevel.Framework.ObjectFactory;
using Sitecore.Analytics.Model;

namespace Aldevel.Analytics.xDB.ObjectFactory.Providers {
  public class PageEventDataProvider : BaseInstanceProvider<IPageEvent> {
    private static readonly PageEventDataProvider s_Current;

    static PageEventDataProvider() {
      s_Current = new PageEventDataProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new PageEventDataTypeHandler());
    }

    public PageEventDataProvider(IObjectFactory p_ObjectFactory,
      ICreateInstanceTypeHandler<IPageEvent> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler) {
    }

    /// <summary>
    ///   Gets the instance.
    /// </summary>
    public static IPageEvent GetInstance(PageEventData p_PageEventData) {
      // The data is passed as a one-element array because PageEventDataTypeHandler reads its first
      // element as the PageEventData.
      return s_Current.CreateInstance(new object[] { p_PageEventData });
    }
  }
}
