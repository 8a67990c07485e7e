namespace Aldevel.UI.Core.State
{
    /// <summary>
    /// Defines methods to serialize a state.
    /// </summary>
    public interface IStateSerializer
    {
        /// <summary>
        /// Deserialize the state stored in the XML string.
        /// </summary>
        /// <typeparam name="T">The requested object type.</typeparam>
        /// <param name="p_ObjectData">The serialized string containing the data of the object.</param>
        /// <returns>The deserialized object.</returns>
        T DeserializeFromXmlString<T>(string p_ObjectData);

        /// <summary>
        /// Serializes the state in an XML string.
        /// </summary>
        /// <typeparam name="T">The type of the object to serialize.</typeparam>
        /// <param name="p_Object">The object to serialize.</param>
        /// <returns>The XML string containing the serialized state.</returns>
        string SerializeToXmlString<T>(T p_Object);
    }
}
