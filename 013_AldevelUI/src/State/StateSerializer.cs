using System;
using System.IO;
using System.Xml.Serialization;
using Aldevel.Framework.CNL;
using Sitecore.Diagnostics;

namespace Aldevel.UI.State
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
	public static class StateSerializer
	{
		/// <summary>
		/// Convert an object to its Xml serialized version in the form of a string
		/// </summary>
		public static string SerializeToXmlString<T>(this T p_Object)
		{
			Precondition.NotNull(p_Object, () => p_Object);

			// Uses the runtime type, not T, so a subclass passed as its base type still writes all
			// its own members.
			var serializer = new XmlSerializer(p_Object.GetType());

			using (var writer = new StringWriter())
			{
				serializer.Serialize(writer, p_Object);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Convert an xml formatted string into an instance of a specified type
		/// </summary>
		public static T DeserializeFromXmlString<T>(this string p_ObjectData)
		{
		    T result = default(T);

		    // A null or empty string gives default(T), which is null for these state classes,
		    // instead of a parse error; malformed XML still throws.
		    if (!string.IsNullOrEmpty(p_ObjectData))
		    {
		        var serializer = new XmlSerializer(typeof(T));
		        using (TextReader stringReader = new StringReader(p_ObjectData))
		        {
		            result = (T)serializer.Deserialize(stringReader);
		        }
		    }

		    return result;
		}
	}
}
