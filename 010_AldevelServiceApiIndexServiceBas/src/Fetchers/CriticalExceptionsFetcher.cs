/*
 * Turns the critical errors registered with a critical exception handler into API base models,
 * copying the error code, friendly message and last occurrence. The parameterless constructor uses
 * the shared CriticalExceptionHandler instance. The other constructor accepts any handler, but it
 * must not be null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Log;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.IndexServiceBase.Fetchers.Models;

namespace Aldevel.Service.Api.IndexServiceBase.Fetchers
{
  internal class CriticalExceptionsFetcher : ICriticalExceptionsFetcher
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;

    internal CriticalExceptionsFetcher() : this(CriticalExceptionHandler.Instance) { }

    internal CriticalExceptionsFetcher(ICriticalExceptionHandler p_CriticalExceptionHandler)
    {
      Precondition.NotNull(p_CriticalExceptionHandler, () => p_CriticalExceptionHandler);

      m_CriticalExceptionHandler = p_CriticalExceptionHandler;
    }

    public IList<CriticalExceptionBaseModel> GetCriticalExceptions()
    {
      try
      {
        // ToList runs the projection inside the try block, so errors raised while enumerating are
        // caught below.
        return m_CriticalExceptionHandler.
          GetRegisteredCriticalExceptions().
          Select<CriticalError, CriticalExceptionBaseModel>(exception => new CriticalExceptionBaseModel
          {
            ErrorCode = exception.ErrorCode,
            FriendlyErrorMessage = exception.FriendlyErrorMessage,
            LastOccurrence = exception.LastOccurrence
          }).
          ToList();
      }
      catch (Exception exception)
      {
        // Any failure is logged, then rethrown as an API exception with HTTP 500, the SERVER_ERROR
        // code and the original message.
        s_Logger.Error("An error occurred while getting registered critical exceptions.", exception);
        throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
      }
    }
  }
}
