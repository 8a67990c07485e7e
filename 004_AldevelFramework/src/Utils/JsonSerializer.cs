using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web.Script.Serialization;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Serialization;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Implements IJsonSerializer using .NET's JavaScriptSerializer class
  /// </summary>
  public class JsonSerializer : ISerializer, IJsonSerializer
  {
    /// <summary>
    /// The logger for this class
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// When serialization fails by exceeding JavaScriptSerializer.MaxJsonLength, the serializer scales up MaxJsonLength by this much and tries again.
    /// </summary>
    private const double SERIALIZE_RETRY_EXPANSION_RATIO = 1.5;

    /// <summary>
    /// The underlying JavaScriptSerializer
    /// </summary>
    private readonly JavaScriptSerializer m_JavaScriptSerializer;

    /// <summary>
    /// The maximum length of string content in JSON
    /// </summary>
    public int MaxJsonLength
    {
      get { return m_JavaScriptSerializer.MaxJsonLength; }
      set { m_JavaScriptSerializer.MaxJsonLength = value; }
    }

    /// <summary>
    /// Constructs a JsonSerializer
    /// </summary>
    public JsonSerializer()
    {
      m_JavaScriptSerializer = new JavaScriptSerializer();
    }

    /// <summary>
    /// Deserializes the object stored in the stream of the specified type.
    /// </summary>
    /// <typeparam name="T">The type of the deserialized object.</typeparam>
    /// <param name="p_Stream">The stream containing the JSON data.</param>
    /// <returns>The deserialized object.</returns>
    public T DeserializeObjectFromStream<T>(Stream p_Stream) where T : class
    {
      s_Logger.TraceEntering("DeserializeObjectFromStream");

      Precondition.NotNull(p_Stream, () => p_Stream);
      Precondition.IsTrue(p_Stream.CanRead, "The stream must be readable.");

      T obj;
      using (var sr = new StreamReader(p_Stream, Encoding.UTF8))
      {
        var jsonString = sr.ReadToEnd();
        obj = DeserializeObjectFromString<T>(jsonString);
      }

      s_Logger.TraceExiting("DeserializeObjectFromStream");

      return obj;
    }

    /// <summary>
    /// Deserializes the string to an object of the specified type. The type must have a public constructor with no parameters.
    /// </summary>
    /// <typeparam name="T">The deserialized object type.</typeparam>
    /// <param name="p_String">The JSON string to deserialize.</param>
    /// <returns>The deserialized object.</returns>
    public T DeserializeObjectFromString<T>(string p_String) where T : class
    {
      s_Logger.TraceEntering("DeserializeObjectFromString");

      T obj = null;
      if (!string.IsNullOrEmpty(p_String))
      {
        // Raises the limit to the exact input length so JavaScriptSerializer accepts the string.
        // The change persists on this instance for later calls.
        if (p_String.Length > m_JavaScriptSerializer.MaxJsonLength)
        {
          s_Logger.Warn("The JSON message length exceeds the default length that is accepted by JavaScriptSerializer. " +
            "Increasing accepted length to {0} characters.", p_String.Length);
          MaxJsonLength = p_String.Length;
        }

        // Null or empty input skips deserialization and returns null.
        obj = m_JavaScriptSerializer.Deserialize<T>(p_String);
      }

      s_Logger.TraceExiting("DeserializeObjectFromString");

      return obj;
    }

    /// <summary>
    /// Serializes the specified object as JSON to the specified stream.
    /// </summary>
    /// <typeparam name="T">The type of the object to serialize.</typeparam>
    /// <param name="p_Stream">The stream to which to serialize the object.</param>
    /// <param name="p_Object">The object to serialize.</param>
    public void SerializeToStream<T>(Stream p_Stream, T p_Object)
    {
      s_Logger.TraceEntering("SerializeToStream");

      Precondition.NotNull(p_Stream, () => p_Stream);
      Precondition.IsTrue(p_Stream.CanWrite, "The stream must be writable.");

      var serialized = SerializeToString(p_Object);

      // The JSON is written as UTF-8 without a byte-order mark; the target stream is left open and
      // its position is not reset.
      using (var writer = new MemoryStream(Encoding.UTF8.GetBytes(serialized)))
      {
        writer.CopyTo(p_Stream);
      }

      s_Logger.TraceExiting("SerializeToStream");
    }

    /// <summary>
    /// Serializes the specified object as a JSON string.
    /// </summary>
    /// <typeparam name="T">The type of the object to serialize.</typeparam>
    /// <param name="p_Object">The object to serialize.</param>
    /// <returns>The object as a JSON string.</returns>
    public string SerializeToString<T>(T p_Object)
    {
      string serialized = null;
      bool succeeded = false;
      

      do
      {
        try
        {
          serialized = m_JavaScriptSerializer.Serialize(p_Object);
          succeeded = true;
        }
        catch (InvalidOperationException ex)
        {
          // Only a length overflow triggers a retry; any other InvalidOperationException is
          // rethrown unchanged.
          if (ex.Message.Contains("maxJsonLength"))
          {
            // Grows the limit by half each time, e.g. 2097152 then 3145728, and retries until
            // serialization succeeds; the larger limit is kept.
            m_JavaScriptSerializer.MaxJsonLength = (int) (m_JavaScriptSerializer.MaxJsonLength * SERIALIZE_RETRY_EXPANSION_RATIO);
            s_Logger.Warn("The object exceeds the length accepted by the JavaScriptSerializer. " +
              "Increasing accepted length to {0} characters.", m_JavaScriptSerializer.MaxJsonLength);
          }
          else
          {
            throw;
          }
        }
      }
      while (!succeeded);

      return serialized;
    }

    /// <summary>
    /// Serializes the specified object as a JSON string.
    /// </summary>
    /// <param name="p_Object">The object to serialize.</param>
    /// <returns>The object as a JSON string.</returns>
    public string Serialize(object p_Object)
    {
      return SerializeToString(p_Object);
    }
  }
}
