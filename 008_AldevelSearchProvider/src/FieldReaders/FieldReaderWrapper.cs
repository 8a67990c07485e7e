/*
 * Adapts a concrete FieldReader to the IFieldReader interface. It adds trace logging and null
 * checks on each argument, then delegates both calls unchanged to the wrapped reader.
 */
using System.Reflection;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.FieldReaders;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.FieldReaders
{
  public class FieldReaderWrapper : IFieldReader
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    
    private readonly FieldReader m_FieldReader;

    /// <summary>
    /// A null reader is rejected here, and the field is readonly, so the delegating methods never
    /// see a null m_FieldReader.
    /// </summary>
    public FieldReaderWrapper(FieldReader p_FieldReader)
    {
      s_Logger.TraceEntering("FieldReaderWrapper");
      Precondition.NotNull(p_FieldReader, () => () => p_FieldReader);

      m_FieldReader = p_FieldReader;
      s_Logger.TraceExiting("FieldReaderWrapper");
    }

    /// <summary>
    /// Returns whatever the wrapped reader returns, including null. Exceptions from the wrapped
    /// reader propagate to the caller.
    /// </summary>
    public object GetFieldValue(IIndexableDataField p_Field)
    {
      s_Logger.TraceEntering("GetFieldValue");
      Precondition.NotNull(p_Field, () => () => p_Field);

      s_Logger.TraceExiting("GetFieldValue");
      return m_FieldReader.GetFieldValue(p_Field);
    }

    /// <summary>
    /// The index field name comes entirely from the wrapped reader; the wrapper does not alter it.
    /// </summary>
    public string GetIndexFieldName(IIndexableDataField p_Field)
    {
      s_Logger.TraceEntering("GetIndexFieldName");
      Precondition.NotNull(p_Field, () => () => p_Field);

      s_Logger.TraceExiting("GetIndexFieldName");
      return m_FieldReader.GetIndexFieldName(p_Field);
    }
  }
}
