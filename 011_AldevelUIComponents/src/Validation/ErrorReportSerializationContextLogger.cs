/*
 * Acts as the root logger that writes warnings straight into a caller-supplied error report. Its
 * children are NestedErrorReportSerializationContext instances, which collect warnings in their
 * own report and append them to this one as a named group when disposed. Dispose does nothing,
 * because the report belongs to the caller.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.Validation
{
  /// <summary>
  ///   <see cref="ISerializationContextLogger" /> implementation that logs all warnings in an <see cref="IErrorReport" />.
  /// </summary>
  public class ErrorReportSerializationContextLogger : ISerializationContextLogger
  {
    private readonly IErrorReport m_ErrorReport;

    public ErrorReportSerializationContextLogger(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(p_ErrorReport, () => p_ErrorReport);

      m_ErrorReport = p_ErrorReport;
    }

    /// <seealso cref="ISerializationContextLogger.CreateChildContext" />
    public ISerializationContextLogger CreateChildContext(string p_Identifier)
    {
      Precondition.NotEmpty(p_Identifier, () => p_Identifier);

      return new NestedErrorReportSerializationContext(p_Identifier, m_ErrorReport);
    }

    /// <seealso cref="ISerializationContextLogger.Dispose" />
    public void Dispose()
    {
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string)" />
    public void Warn(string p_Message)
    {
      m_ErrorReport.AddWarning(p_Message);
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string,System.Exception)" />
    public void Warn(string p_Message, Exception p_Exception)
    {
      // Only the exception's Message is kept, in parentheses after the text, for example "Bad
      // value (Input string was not in a correct format.)". The stack trace and inner exceptions
      // are not recorded.
      if (p_Exception != null)
      {
        m_ErrorReport.AddWarning(string.Format("{0} ({1})", p_Message, p_Exception.Message));

        return;
      }

      Warn(p_Message);
    }
  }
}
