/*
 * Collects warnings in a private ErrorReport. When disposed, it appends them to the parent report
 * as one group labelled with its identifier, but only if anything was recorded. Children use this
 * context's buffer as their parent, so the group tree follows the nesting of contexts.
 * ErrorSummaryRenderer then shows it as nested lists. Children should be disposed before this
 * context, so that their groups are in the buffer before it is appended to the parent.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;

namespace Aldevel.UI.Components.Validation
{
  public class NestedErrorReportSerializationContext : ISerializationContextLogger
  {
    private readonly IErrorReport m_ErrorReport;
    private readonly string       m_Identifier;
    private readonly IErrorReport m_ParentErrorReport;

    public NestedErrorReportSerializationContext(string p_Identifier, IErrorReport p_ParentErrorReport)
    {
      // Only null is rejected here. Identifiers arriving through CreateChildContext have already
      // been checked as non-empty.
      Precondition.NotNull(p_Identifier, () => p_Identifier);
      Precondition.NotNull(p_ParentErrorReport, () => p_ParentErrorReport);

      m_Identifier = p_Identifier;
      m_ParentErrorReport = p_ParentErrorReport;
      // Each context starts with a fresh report of its own; the parent sees nothing until Dispose.
      m_ErrorReport = new ErrorReport();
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
      // A context that recorded no errors or warnings adds no empty group to the parent.
      if (m_ErrorReport.HasErrors || m_ErrorReport.HasWarnings)
      {
        m_ParentErrorReport.AppendAsGroup(m_Identifier, m_ErrorReport);
      }
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string)" />
    public void Warn(string p_Message)
    {
      m_ErrorReport.AddWarning(p_Message);
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string,System.Exception)" />
    public void Warn(string p_Message, Exception p_Exception)
    {
      if (p_Exception != null)
      {
        m_ErrorReport.AddWarning(string.Format("{0} ({1})", p_Message, p_Exception.Message));

        return;
      }

      Warn(p_Message);
    }
  }
}
