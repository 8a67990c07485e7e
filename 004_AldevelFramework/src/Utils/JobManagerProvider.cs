using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Provider class used to inject mock objects of the IJobManager
  /// </summary>
  public class JobManagerProvider : BaseInstanceProvider<IJobManager>
  {
    private static readonly JobManagerProvider s_Current;

    static JobManagerProvider()
    {
      // One shared provider built from the global object factory, so a mock registered there
      // replaces the real IJobManager.
      s_Current = new JobManagerProvider(ObjectFactory.ObjectFactory.Current, new JobManagerTypeHandler());
    }

    /// <summary>
    /// Creates a new instance of JobManagerProvider specific for the application
    /// </summary>
    /// <param name="p_ObjectFactory">Object factory for the injection of mock objects of IJobManager</param>
    public JobManagerProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IJobManager> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler)
    {
    }

    /// <summary>
    /// Returns an instance of the IJobManager object
    /// </summary>
    public static IJobManager GetInstance()
    {
      // Creates an instance through the provider on each call.
      return s_Current.CreateInstance();
    }
  }
}
