/*
 * Converts objects to and from XML text with XmlSerializer, creating a new serializer on each
 * call.
 */
using System.IO;
using System.Xml.Serialization;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.State
{
    public class StateSerializer : IStateSerializer
    {
        /// <summary>
        ///  Create a object from an xml string
        /// </summary>
        public T DeserializeFromXmlString<T>(string p_ObjectData)
        {
            T returnValue = default(T);

            // A null or empty string yields default(T), which is null for reference types, instead
            // of throwing.
            if (!string.IsNullOrEmpty(p_ObjectData))
            {
                var xmlSerializer = new XmlSerializer(typeof(T));

                using (TextReader reader = new StringReader(p_ObjectData))
                {
                    returnValue = (T)xmlSerializer.Deserialize(reader);
                }
            }

            return returnValue;
        }

        /// <summary>
        ///  Create an xml string from an object
        /// </summary>
        public string SerializeToXmlString<T>(T p_Object)
        {
            // Precondition :
            Precondition.NotNull(p_Object, () => p_Object);

            // Uses the runtime type rather than T, so a derived object is written with all of its
            // own members. Read it back as that concrete type, because deserialization uses
            // typeof(T).
            XmlSerializer xmlSerializer = new XmlSerializer(p_Object.GetType());

            string returnValue;

            using (StringWriter stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, p_Object);

                returnValue = stringWriter.ToString();
            }

            return returnValue;
        }
    }
}
