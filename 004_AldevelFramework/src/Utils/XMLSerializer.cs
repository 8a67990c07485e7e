/*
 * Converts objects to and from XML with System.Xml.Serialization, building a new XmlSerializer for
 * the requested type on each call. Deserializing a string encodes it as UTF-8 into a memory stream
 * and reuses the stream method. Serializing to a string writes into a StringWriter. Every public
 * method logs entry and exit at trace level.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace Aldevel.Framework.Utils
{
    public class XMLSerializer : ISerializer
    {
        #region R E F E R E N C E S

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion 

        #region P U B L I C  M E T H O D S

        public T DeserializeObjectFromStream<T>(Stream p_Stream) where T : class
        {
            s_Logger.TraceEntering("DeserializeObjectFromStream");
            Precondition.NotNull(p_Stream, () => p_Stream);

            XmlSerializer l_Serliazer = new XmlSerializer(typeof(T));
            // Reads from the stream's current position. The stream is not disposed here, so the
            // caller keeps ownership of it.
            T l_Object = (T)l_Serliazer.Deserialize(p_Stream);

            s_Logger.TraceExiting("DeserializeObjectFromStream");
            return l_Object;
        }

        public T DeserializeObjectFromString<T>(string p_String) where T : class
        {
            s_Logger.TraceEntering("DeserializeObjectFromString");
            T l_Object = null;

            // Null or empty input returns null without calling the serializer.
            if (!string.IsNullOrEmpty(p_String))
            {
                // The memory stream is disposed whether deserialization finishes or throws.
                using (MemoryStream l_OutputStream = new MemoryStream(Encoding.UTF8.GetBytes(p_String)))
                {
                     l_Object = DeserializeObjectFromStream<T>(l_OutputStream);
                }
            }
            s_Logger.TraceExiting("DeserializeObjectFromString");
            return l_Object;
        }

        public void SerializeToStream<T>(Stream p_Stream, T p_Object)
        {
            s_Logger.TraceEntering("SerializeToStream");
            Precondition.NotNull(p_Stream, () => p_Stream);
            Precondition.NotNull(p_Object, () => p_Object);

            XmlSerializer l_Serializer = new XmlSerializer(typeof(T));
            // Writes at the stream's current position and leaves the stream open and not rewound
            // for the caller.
            l_Serializer.Serialize(p_Stream, p_Object);
            s_Logger.TraceExiting("SerializeToStream");
        }

        public string SerializeToString<T>(T p_Object)
        {
            s_Logger.TraceEntering("SerializeToString");
            Precondition.NotNull(p_Object, () => p_Object);

            XmlSerializer l_Serializer = new XmlSerializer(typeof(T));

            string l_Result = "";
            // A StringWriter reports UTF-16, so the XML declaration in the result names utf-16
            // however the string is stored later.
            using (StringWriter l_Writer = new StringWriter())
            {
                l_Serializer.Serialize(l_Writer, p_Object);
                l_Result = l_Writer.ToString();
            }
            s_Logger.TraceExiting("SerializeToString");
            return l_Result;
        }

        #endregion
    }
}
