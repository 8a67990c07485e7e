/*
 * Holds a query's parameters and scalar method, and derives a hash code from both. GetHashCode
 * builds one string from the Base64 text of the binary-serialized Params followed by the
 * ScalarMethod's string form, skipping whichever is null, and then hashes that string. With both
 * null it hashes the empty string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Sitecore.ContentSearch.Linq.Methods;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelCompositeQuery
  {
    #region Static fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Properties

    public QueryParams Params { get; set; }
    public QueryMethod ScalarMethod { get; set; }

    #endregion

    #region Methods

    public override int GetHashCode()
    {
      var clone = "";

      if (Params != null)
      {
        clone += SerializeQueryParams(Params);
      }

      if (ScalarMethod != null)
      {
        clone += ScalarMethod;
      }

      return clone.GetHashCode();
    }

    /// <summary>
    /// Serializes with BinaryFormatter into a memory stream and Base64-encodes the bytes, so
    /// QueryParams and everything it references must be serializable for the hash to be computed.
    /// </summary>
    private string SerializeQueryParams(QueryParams p_QueryParams)
    {
      s_Logger.TraceEntering("SerializeQueryParams");

      string returnString;
      var binaryFormatter = new BinaryFormatter();
      using (var memoryStream = new MemoryStream())
      {
        binaryFormatter.Serialize(memoryStream, p_QueryParams);
        returnString = Convert.ToBase64String(memoryStream.ToArray());
      }

      s_Logger.TraceExiting("SerializeQueryParams");

      return returnString;
    }

    #endregion
  }
}
