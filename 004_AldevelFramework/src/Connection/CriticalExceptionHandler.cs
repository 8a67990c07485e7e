/*
 * Records critical errors per error code and reports whether a code is still within its retry
 * delay. Handling an exception logs it and stamps the code's last occurrence in a list that is
 * serialized and stored as a database property. It then throws a CriticalException. Validation
 * reads that list back and throws while the time since a code's last occurrence is shorter than
 * the configured retry delay. An in-memory flag, set when an error is recorded and cleared by
 * ResetDelay, gates every check. Friendly messages come from an in-process map filled by error
 * code.
 */
using Aldevel.Framework.Collections;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Framework.Connection
{
  /// <summary>   Handles critical exceptions based on configured error messages. </summary>
  public class CriticalExceptionHandler : ICriticalExceptionHandler
  {
    /// <summary>
    /// Database property key under which the whole serialized list of critical errors is stored.
    /// </summary>
    private const string LAST_CRITICAL_INDEXING_EXCEPTION_PROPERTY = "lastCriticalIndexingException";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Built lazily on first access to Instance, with default settings, a JSON serializer and the
    /// common database properties.
    /// </summary>
    private static readonly Lazy<ICriticalExceptionHandler> s_Singleton;

    private readonly Lazy<IDatabaseProperties> m_DatabaseProperties;
    private readonly IAldevelSettings m_AldevelSettings;
    private readonly ISerializer m_Serializer;
    private readonly Lazy<TimeSpan> m_CriticalIndexingExceptionRetryDelay;

    /// <summary>
    /// Maps error code to friendly message. Lookups here use the dictionary's default
    /// case-sensitive comparer, unlike the case-insensitive matching of stored errors.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> m_ErrorMessages;
    /// <summary>
    /// Per-instance flag that is not persisted. After a restart, stored errors are never raised
    /// until a new error is recorded through SetLastUpdate.
    /// </summary>
    private bool m_HasExceptionOccurred;

    static CriticalExceptionHandler()
    {
      s_Singleton = new Lazy<ICriticalExceptionHandler>(() => new CriticalExceptionHandler(() => new DatabasePropertiesFactory().GetCommonDatabaseProperties(), new AldevelSettings(new SettingsWrapper()), new JsonSerializer()));
    }

    internal CriticalExceptionHandler(Func<IDatabaseProperties> p_DatabasePropertiesGenerator, IAldevelSettings p_AldevelSettings, ISerializer p_Serializer)
    {
        Precondition.NotNull(p_DatabasePropertiesGenerator, () => p_DatabasePropertiesGenerator);
        Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
        Precondition.NotNull(p_Serializer, () => p_Serializer);

        // Wrapped in Lazy so the database properties are only created on the first read or write
        // of the error list.
        m_DatabaseProperties = new Lazy<IDatabaseProperties>(p_DatabasePropertiesGenerator);
        m_AldevelSettings = p_AldevelSettings;
        m_Serializer = p_Serializer;
        // The retry delay is read from settings once, on first use, so later changes to the
        // setting are not seen by this instance.
        m_CriticalIndexingExceptionRetryDelay = new Lazy<TimeSpan>(() => m_AldevelSettings.CriticalIndexingExceptionRetryDelay);

        m_ErrorMessages = new ConcurrentDictionary<string, string>();
    }

    /// <summary>   Gets the singleton for <see cref="CriticalExceptionHandler" />.</summary>
    public static ICriticalExceptionHandler Instance
    {
      get { return s_Singleton.Value; }
    }

    /// <summary>
    /// Gets all the registered critical indexing exceptions that should still be considered critical.
    /// </summary>
    public IList<CriticalError> GetRegisteredCriticalExceptions()
    {
      // Reads the stored list once and keeps the errors whose elapsed time is under the retry
      // delay (none if the flag is unset). Each kept error's FriendlyErrorMessage is filled from
      // the registered map.
      IEnumerable<CriticalError> criticalExceptions = GetCriticalErrors().Where(exception => ShouldRaiseCriticalError(GetElapsedTimeSinceLastOccurrenceOf(exception)));
      criticalExceptions.ForEach(exception => exception.FriendlyErrorMessage = GetFormattedErrorMessage(exception.ErrorCode));
      return criticalExceptions.ToList();
    }

    /// <summary>   Handles a HttpclientException, correctly dealing with critical exceptions. </summary>
    public void HandleException(HttpClientException p_Exception, string p_Message)
    {
        Precondition.NotNull(p_Exception, () => p_Exception);
        Precondition.NotEmpty(p_Message, () => p_Message);

        s_Logger.Debug(p_Exception.Message, p_Exception);

        // The message is used as the error code, and it is recorded before the throw. A later
        // ValidateDelay for the same code therefore throws until the delay has passed.
        SetLastUpdate(p_Message, DateTime.UtcNow);

        // Always throws, so callers never continue past this method.
        throw new CriticalException(p_Message, p_Exception);
    }

    /// <summary>   Handles an exception, correctly dealing with critical exceptions. </summary>
    public void HandleException(Exception p_Exception, string p_Message)
    {
        Precondition.NotNull(p_Exception, () => p_Exception);
        Precondition.NotEmpty(p_Message, () => p_Message);

        s_Logger.Debug(p_Exception.Message, p_Exception);

        // Same flow as the HttpClientException overload: log at debug, record the code with the
        // current UTC time, then throw.
        SetLastUpdate(p_Message, DateTime.UtcNow);

        throw new CriticalException(p_Message, p_Exception);
    }

    /// <summary>   Returns true if a critical error has occured, false otherwise. </summary>
    public bool HasCriticalErrorOccurred(string p_ErrorCode)
    {
        Precondition.NotEmpty(p_ErrorCode, () => p_ErrorCode);

        // An unknown code, or one whose LastOccurrence is DateTime.MinValue, yields
        // TimeSpan.MaxValue, which is never below the delay, so the result is false.
        return ShouldRaiseCriticalError(GetElapsedTimeSinceLastOccurenceOf(p_ErrorCode));
    }

    /// <summary>   Registers an error message. This should be called when an error message is defined in a SearchProvider. </summary>
    public void RegisterErrorMessage(string p_ErrorCode, string p_FriendlyErrorMessage)
    {
        Precondition.NotEmpty(p_ErrorCode, () => p_ErrorCode);
        Precondition.NotEmpty(p_FriendlyErrorMessage, () => p_FriendlyErrorMessage);

        // Registering the same code again replaces its earlier message.
        m_ErrorMessages[p_ErrorCode] = p_FriendlyErrorMessage;
    }

    /// <summary>   Resets the timespan since a critical error occurred. We can assume here that the caller wants to retry. </summary>
    public void ResetDelay()
    {
      ResetAllErrors();
    }

    /// <summary>   Validates if a critical error is present. Throws an exception if last critical error was under configured value.</summary>
    /// <seealso cref="ICriticalExceptionHandler.ValidateDelay(string)"/>
    public void ValidateDelay(string p_ErrorCode)
    {
      Precondition.NotEmpty(p_ErrorCode, () => p_ErrorCode);

      // The exception text is the formatted friendly message, or the bare code when none is
      // registered.
      if (HasCriticalErrorOccurred(p_ErrorCode))
      {
        throw new CriticalException(GetFormattedErrorMessage(p_ErrorCode));
      }
    }

    /// <summary>   Validates multiple error codes and throw a CriticalException if one was raised. </summary>
    public void ValidateDelay(IEnumerable<string> p_ErrorCodes)
    {
        Precondition.NotNull(p_ErrorCodes, () => p_ErrorCodes);

        // Skips reading the store entirely when nothing has been recorded since start or reset, or
        // when no codes are given.
        if (m_HasExceptionOccurred && p_ErrorCodes.Any())
        {
            // Join matches codes with case-sensitive string equality. For example, with a 5-minute
            // delay and an error stamped at 10:00, a check at 10:03 gives 3 minutes and throws,
            // while a check at 10:06 does not.
            var error = GetCriticalErrors().Join(p_ErrorCodes,
                    criticalError =>  criticalError.ErrorCode,
                    expectedErrorCode => expectedErrorCode,
                    (criticalError, expectedErrorCode) => criticalError)
              .FirstOrDefault(criticalError => ShouldRaiseCriticalError(DateTime.UtcNow - criticalError.LastOccurrence));

            if (error != null)
            {
                throw new CriticalException(GetFormattedErrorMessage(error.ErrorCode));
            }
        }
    }

    /// <summary>
    /// Gets the last critical error.
    /// </summary>
    /// <returns>Last critical exception to have occured.</returns>
    internal CriticalError GetLastError()
    {
      // Newest error by LastOccurrence, or null when the stored list is empty.
      return GetCriticalErrors().OrderByDescending(error => error.LastOccurrence).FirstOrDefault();
    }

    internal void SetLastUpdate(string p_ErrorCode, DateTime p_LastUpdate)
    {
        Precondition.NotEmpty(p_ErrorCode, () => p_ErrorCode);

        // Read, update, then write back the full list, so other codes' entries are kept.
        m_HasExceptionOccurred = true;
        List<CriticalError> errors = GetCriticalErrors();

        SetErrorOccurrence(errors, p_ErrorCode, p_LastUpdate);

        StoreCriticalErrors(errors);
    }

    private void ResetAllErrors()
    {
      m_HasExceptionOccurred = false;
      // Writing an empty list clears every stored error for all codes.
      StoreCriticalErrors(Enumerable.Empty<CriticalError>());
    }

    private void StoreCriticalErrors(IEnumerable<CriticalError> p_Errors)
    {
        // When critical exceptions are disabled nothing is written, and the stored list keeps
        // whatever content it had before.
        if (m_AldevelSettings.CriticalExceptionsDisabled)
        {
            return;
        }

        string content = m_Serializer.SerializeToString(p_Errors);

      s_Logger.Trace("Updating {0} property store value: {1}", LAST_CRITICAL_INDEXING_EXCEPTION_PROPERTY, content);

      m_DatabaseProperties.Value.SetStringValue(LAST_CRITICAL_INDEXING_EXCEPTION_PROPERTY, content);
    }

    private List<CriticalError> GetCriticalErrors()
    {
      // A missing property reads as an empty string. A deserialization failure or a null result
      // both end in an empty list rather than an exception.
      string stringValue = m_DatabaseProperties.Value.GetStringValue(LAST_CRITICAL_INDEXING_EXCEPTION_PROPERTY, "");
      List<CriticalError> errors = null;
      try
      {
        errors = m_Serializer.DeserializeObjectFromString<List<CriticalError>>(stringValue);
      }
      catch
      {
        s_Logger.Warn("Unable to parse the content of the property \"{0}\". Value is \"{1}\". Ignoring previous critical errors.", LAST_CRITICAL_INDEXING_EXCEPTION_PROPERTY, stringValue);
      }

      return errors ?? new List<CriticalError>();
    }

    private string GetFormattedErrorMessage(string p_ErrorCode)
    {
        string message;
        if (!m_ErrorMessages.TryGetValue(p_ErrorCode, out message))
        {
            // An unregistered code is returned on its own. A registered one is formatted, for
            // example "Server unreachable (Code: Timeout)".
            return p_ErrorCode;
        }

        return string.Format("{0} (Code: {1})", message, p_ErrorCode);
    }

    private bool ShouldRaiseCriticalError(TimeSpan p_ElapsedTime)
    {
      // Raised only when an error was recorded in this instance and the elapsed time is strictly
      // below the retry delay.
      return m_HasExceptionOccurred && p_ElapsedTime < m_CriticalIndexingExceptionRetryDelay.Value;
    }

    private CriticalError GetError(string p_ErrorMessage)
    {
      return GetCriticalErrors().FirstOrDefault(error => StringUtilities.EqualsIgnoreCase(error.ErrorCode, p_ErrorMessage));
    }

    private TimeSpan GetElapsedTimeSinceLastOccurenceOf(string p_CriticalErrorMessage)
    {
        CriticalError criticalError = GetError(p_CriticalErrorMessage);
        return GetElapsedTimeSinceLastOccurrenceOf(criticalError);
    }

    private TimeSpan GetElapsedTimeSinceLastOccurrenceOf(CriticalError p_CriticalError)
    {
        // A null error or a DateTime.MinValue occurrence counts as never happened, so
        // TimeSpan.MaxValue is returned.
        if (p_CriticalError != null && p_CriticalError.LastOccurrence > DateTime.MinValue)
        {
            return DateTime.UtcNow - p_CriticalError.LastOccurrence;
        }

        return TimeSpan.MaxValue;
    }

    private void SetErrorOccurrence(List<CriticalError> p_Errors, string p_ErrorMessage, DateTime p_LastOccurrence)
    {
        // A case-insensitive code match updates the existing entry in place. Otherwise a new entry
        // is appended, so each code appears once in the list.
        CriticalError criticalError = p_Errors.FirstOrDefault(error => StringUtilities.EqualsIgnoreCase(error.ErrorCode, p_ErrorMessage));
        if (criticalError != null)
        {
            criticalError.LastOccurrence = p_LastOccurrence;
        }
        else
        {
            p_Errors.Add(new CriticalError() { ErrorCode = p_ErrorMessage, LastOccurrence = p_LastOccurrence });
        }
    }
  }
}
