/*
 * Retry action processor that writes a configured Message to a logger at a configured level.
 * Levels are looked up case-insensitively in a static map from level name to logger method, with
 * unknown levels logged as INFO. When Message is unset, the first occurrence across all instances
 * is a warning and later ones are debug lines, guarded by a shared flag and lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;

namespace Aldevel.Framework.Utils.Rest.RetryActions
{
  /// <seealso cref="Aldevel.Framework.Processor.IProcessor{PipelineArgs}" />
  public class LogMessage : IProcessor<HttpWaitAndRetryActionArgs>
  {
    public const string TRACE = "TRACE";
    public const string DEBUG = "DEBUG";
    public const string INFO  = "INFO";
    public const string WARN  = "WARN";
    public const string ERROR = "ERROR";

    /// <summary>
    /// Built once in the static constructor and only read afterwards; keys compare without case, so
    /// "warn" and "WARN" pick the same method.
    /// </summary>
    private static readonly Dictionary<string, Action<ILogger, string>> s_LogMethodMap;
    private static readonly object s_Lock = new object();
    /// <summary>
    /// Static, so the one-time warning is shared by every instance in the process;
    /// ClearMessageNotSetWarned resets it.
    /// </summary>
    private static bool s_MessageNotSetWarned;

    private readonly IAldevelLoggerFactory m_LoggerFactory;

    /// <summary>
    /// Gets or sets the logger name.
    /// </summary>
    public string LoggerName { get; set; }

    /// <summary>
    /// Gets or sets the log level (TRACE, DEBUG, INFO, WARN, ERROR).
    /// </summary>
    public string Level { get; set; }

    /// <summary>
    /// Gets or sets the log message.
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    /// Initializes the <see cref="LogMessage"/> class.
    /// </summary>
    static LogMessage()
    {
      s_LogMethodMap = new Dictionary<string, Action<ILogger, string>>(StringComparer.OrdinalIgnoreCase) {
        { TRACE, LogTrace },
        { DEBUG, LogDebug },
        { INFO,  LogInfo  },
        { WARN,  LogWarn  },
        { ERROR, LogError }
      };
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LogMessage"/> class.
    /// </summary>
    public LogMessage()
      : this(new AldevelLoggerFactory())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LogMessage"/> class.
    /// </summary>
    /// <param name="p_LoggerFactory">The <see cref="IAldevelLoggerFactory"/> instance.</param>
    internal LogMessage(IAldevelLoggerFactory p_LoggerFactory)
    {
      Precondition.NotNull(p_LoggerFactory, () => p_LoggerFactory);

      m_LoggerFactory = p_LoggerFactory;
    }

    public void Process(HttpWaitAndRetryActionArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // Without LoggerName the logger is named after the declaring type, LogMessage.
      ILogger logger = !string.IsNullOrEmpty(LoggerName) ? m_LoggerFactory.GetLogger(LoggerName) : m_LoggerFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      if (string.IsNullOrEmpty(Message)) {
        LogMessageNotSet(logger);
        return;
      }

      GetLogMethod(Level)(logger, Message);
    }

    /// <summary>
    /// Resets the flag under the lock so the next unset message warns again.
    /// </summary>
    internal static void ClearMessageNotSetWarned()
    {
      lock (s_Lock) {
        s_MessageNotSetWarned = false;
      }
    }

    private Action<ILogger, string> GetLogMethod(string p_Level)
    {
      Action<ILogger, string> logAction;

      // A null level becomes an empty key and, like any unknown name such as "Warning", falls
      // through to INFO.
      if (!s_LogMethodMap.TryGetValue(p_Level ?? "", out logAction)) {
        logAction = s_LogMethodMap[INFO];
      }

      return logAction;
    }

    private void LogMessageNotSet(ILogger p_Logger)
    {
      string message  = string.Format(@"The ""Message"" property is not set for the processor ""{0}"".", GetType().FullName);
      string detail   = "Next occurrences will be logged with level DEBUG.";
      bool   warnOnce = false;

      // The unlocked read skips the lock once the warning is done; the flag is checked again under
      // the lock, so of several racing callers only one warns.
      if (!s_MessageNotSetWarned) {
        warnOnce = SafelySetStaticMessageNotSetWarned(p_Logger, message, detail);
      }

      // Callers that lost the race or came after the warning log the same text at DEBUG.
      if (!warnOnce) {
        p_Logger.Debug(message);
      }
    }

    private static bool SafelySetStaticMessageNotSetWarned(ILogger p_Logger, string p_Message, string p_WarnMessageDetail)
    {
      bool warnOnce = false;

      lock (s_Lock) {
        if (!s_MessageNotSetWarned) {
          p_Logger.Warn(p_Message + " " + p_WarnMessageDetail);

          s_MessageNotSetWarned = true;
          warnOnce              = true;
        }
      }

      // True only for the single caller that wrote the warning.
      return warnOnce;
    }

    private static void LogTrace(ILogger p_Logger, string p_Message)
    {
      p_Logger.Trace(p_Message);
    }

    private static void LogDebug(ILogger p_Logger, string p_Message)
    {
      p_Logger.Debug(p_Message);
    }

    private static void LogInfo(ILogger p_Logger, string p_Message)
    {
      p_Logger.Info(p_Message);
    }

    private static void LogWarn(ILogger p_Logger, string p_Message)
    {
      p_Logger.Warn(p_Message);
    }

    private static void LogError(ILogger p_Logger, string p_Message)
    {
      p_Logger.Error(p_Message);
    }
  }
}
