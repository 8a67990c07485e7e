using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Collections
{
	/// <summary>
	/// This class provides various methods to resolve enum values, add value mapping to enums
	/// and retrieve custom attributes from enums.
	/// <remarks>
	/// The <see cref="EnumMappingResolver"/> class should be used to follow the SOLID principle.
	/// </remarks>
	/// </summary>
	public static class EnumMappingHelper
	{
		#region Constants
		/// <summary>
		/// The resolver keeps no fields, so one static instance serves every call. Each method
		/// below only forwards to it.
		/// </summary>
		private static readonly IEnumMappingResolver s_MappingResolver = new EnumMappingResolver();
		#endregion

		/// <summary>
		/// Tries to parse a mapping value for a particular enum. The out parameter will be assigned
		/// if a value is found, otherwise a matching default value will be assigned.
		/// </summary>
		/// <param name="p_Value">
		/// The value to parse.
		/// </param>
		/// <param name="p_ParsedValue">
		/// The parsed enum value.
		/// </param>
		/// <typeparam name="T">
		/// Enumeration type.
		/// </typeparam>
		/// <returns>
		/// True if an enum is found. False if no value was found.
		/// </returns>
		public static bool TryParseFromMapping<T>(string p_Value, out T p_ParsedValue) where T : struct
		{
			// Matching rules, including which member wins when several share a string, are those
			// of EnumMappingResolver.
			return s_MappingResolver.TryParseFromMapping(p_Value, out p_ParsedValue);
		}

		/// <summary>
		/// Gets the enum for a given attribute string.
		/// </summary>
		/// <typeparam name="TCustomAttributeType">
		/// Custom attribute type.
		/// </typeparam>
		/// <typeparam name="T">
		/// Enumeration type.
		/// </typeparam>
		/// <param name="p_Value">
		/// The enum.
		/// </param>
		/// <returns>
		/// A collection of <see cref="Attribute"/>s.
		/// </returns>
		public static IEnumerable<TCustomAttributeType> GetEnumAttribute<TCustomAttributeType, T>(T p_Value) where TCustomAttributeType : Attribute where T : struct
		{
			return s_MappingResolver.GetEnumAttribute<TCustomAttributeType, T>(p_Value);
		}

		/// <summary>
		/// Retrieves the enum value given an attribute string.
		/// </summary>
		/// <typeparam name="T">
		/// Enumeration type.
		/// </typeparam>
		/// <param name="p_Value">
		/// The enum.
		/// </param>
		/// <returns>
		/// A collection of strings which corresponds to the enumeration values.
		/// </returns>
		public static IEnumerable<string> GetEnumMappingValues<T>(T p_Value) where T : struct
		{
			return s_MappingResolver.GetEnumMappingValues(p_Value);
		}
	}
}
