/*
 * Obtains an ITracker from an object factory; the static constructor registers
 * TrackerProviderTypeHandler on the current factory so that factory knows how to build one.
 * Creation failures are logged at debug level and turned into a null result instead of an
 * exception.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.CNL;

namespace Aldevel.Analytics
{
  public static class TrackerProvider
  {
    private static readonly ILogger s_Logger;

    static TrackerProvider()
    {
      s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      Aldevel.Framework.ObjectFactory.ObjectFactory.Current.RegisterTypeHandler<ITracker>(
        new TrackerProviderTypeHandler());
    }

    public static ITracker GetTracker()
    {
      return GetTracker(Aldevel.Framework.ObjectFactory.ObjectFactory.Current);
    }

    public static ITracker GetTracker(IObjectFactory p_ObjectFactory)
    {
      s_Logger.TraceEntering("GetTracker");

      Precondition.NotNull(() => p_ObjectFactory);

      // Callers must handle null: it stays the result whenever CreateInstance throws.
      ITracker tracker = null;

      try
      {
        tracker = p_ObjectFactory.CreateInstance<ITracker>();
      }
      catch (Exception e)
      {
        s_Logger.Debug("Unable to create an instance of ITracker. Sitecore Tracker is probably disabled.", e);
      }

      s_Logger.TraceExiting("GetTracker");

      return tracker;
    }
  }
}
