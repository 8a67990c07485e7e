using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;

namespace Aldevel.Framework.Utils
{
	/// <summary>
	/// A utility class for strings.
	/// </summary>
	public static class StringUtilities
	{
		/// <summary>
		/// Appends the value to the original string. Checks whether the slash is needed between the string.
		/// If the original string is <value>null</value>, <exception cref="ArgumentNullException"></exception> will be thrown.
		/// </summary>
		/// <param name="p_BaseString">The original string.</param>
		/// <param name="p_StringToAppend">The string to append.</param>
		/// <param name="p_AppendSlashAtEnd">if set to <c>true</c> the new string will ends with a slash. Default is true</param>
		/// <returns>New string</returns>
		public static string AppendString(this string p_BaseString, string p_StringToAppend, bool p_AppendSlashAtEnd = true)
		{
			p_BaseString.NotNull(()=>p_BaseString);
			p_StringToAppend.NotNull(() => p_StringToAppend);
			// The slash parameter only controls a trailing slash; no slash is ever inserted
			// between the two parts, so "a" + "b" gives "a" + "b" + "/", that is "ab/".
			string newString = p_BaseString + p_StringToAppend;
			if (p_AppendSlashAtEnd)
			{
				newString += "/";
			}
			return newString;
		}

		/// <summary>
		/// Compares two specified strings and returns a value indicating whether they are equal. '==' operator is replaced.
		/// </summary>
		/// <param name="p_String1">The first string.</param>
		/// <param name="p_String2">The second string.</param>
		/// <returns>
		///     <c>true</c> if the two strings are equal; otherwise, <c>false</c>.
		/// </returns>
		public static bool EqualsIgnoreCase(this String p_String1, String p_String2)
		{
			// Ordinal comparison ignores culture, and two nulls compare equal while a null and an
			// empty string do not.
			return StringComparer.OrdinalIgnoreCase.Equals(p_String1, p_String2);
		}

		/// <summary>
		/// Returns the index of the first occurrence of a given substring in the current instance when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_BaseString">The string to be searched in.</param>
		/// <param name="p_Value">The substring to search for.</param>
		/// <returns>index of the first occurrence, or -1 if not found.</returns>
		public static int IndexOfIgnoreCase(this String p_BaseString, String p_Value)
		{
			p_BaseString.NotNull(()=>p_BaseString);
			p_Value.NotNull(()=>p_Value);
			return p_BaseString.IndexOf(p_Value, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns the index of the first occurrence of a given substring in a specific part of the current instance when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_BaseString">The string to be searched in.</param>
		/// <param name="p_Value">The substring to search for.</param>
		/// <param name="p_StartIndex">The start index to start searching from.</param>
		/// <returns>index of the first occurrence, or -1 if not found.</returns>
		public static int IndexOfIgnoreCase(this String p_BaseString, String p_Value, int p_StartIndex)
		{
			p_BaseString.NotNull(()=>p_BaseString);
			p_Value.NotNull(()=>p_Value);
			return p_BaseString.IndexOf(p_Value, p_StartIndex, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		///  Returns the index of the last occurrence of a given substring in the current instance when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_BaseString">The string to be searched in.</param>
		/// <param name="p_Value">The substring to search for.</param>
		/// <returns>index of the last occurrence, or -1 if not found.</returns>
		public static int LastIndexOfIgnoreCase(this String p_BaseString, String p_Value)
		{
			p_BaseString.NotNull(()=>p_BaseString);
			p_Value.NotNull(()=>p_Value);
			return p_BaseString.LastIndexOf(p_Value, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		///Indicates whether two strings have the same beginning when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_String1">The first string.</param>
		/// <param name="p_String2">The second string.</param>
		/// <returns>
		///		<value>true</value> if the first string starts with the second string; otherwise, <value>false</value>.
		/// </returns>
		public static bool StartsWithIgnoreCase(this String p_String1, String p_String2)
		{
			// Null on either side gives false instead of throwing, unlike the other helpers in
			// this class.
			return p_String1 != null && p_String2 != null && p_String1.StartsWith(p_String2, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Indicates whether two strings have the same ending when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_String1">The first string.</param>
		/// <param name="p_String2">The second string.</param>
		/// <returns>
		///		<value>true</value> if the first string ends with the second string; otherwise, <value>false</value>.
		/// </returns>
		public static bool EndsWithIgnoreCase(this String p_String1, String p_String2)
		{
			return p_String1 != null && p_String2 != null && p_String1.EndsWith(p_String2, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Removes the string at the start of another string.
		/// If one of both strings is null, <exception cref="ArgumentNullException"></exception> is thrown.
		/// If the string was not found at the beginning, so the original string is returned.
		/// Otherwise, removes the string at the start of another string. the removal is  when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_OriginalString">The string to be searched in.</param>
		/// <param name="p_StringToRemove">The string to remove.</param>
		/// <returns>New string</returns>
		public static string RemoveAtStart(this String p_OriginalString, String p_StringToRemove)
		{
			p_OriginalString.NotNull(()=>p_OriginalString);
			p_StringToRemove.NotNull(()=>p_StringToRemove);

			string newString = p_OriginalString;
			// The match ignores case, so "ABCdef" with "abc" becomes "def".
			if (newString.StartsWithIgnoreCase(p_StringToRemove))
			{
				newString = newString.Remove(0, p_StringToRemove.Length);
			}
			return newString;
		}

		/// <summary>
		/// Removes the string at the end of another string.
		///	If one of both strings is null, <exception cref="ArgumentNullException"></exception> is thrown.
		/// If the string was not found at the end, so the original string is returned.
		/// Otherwise, removes the string at the end of another string. the removal is  when the specified string comparison option is ignored.
		/// </summary>
		/// <param name="p_OriginalString">The string to be searched in.</param>
		/// <param name="p_StringToRemove">The string to remove.</param>
		/// <returns>New string</returns>
		public static string RemoveAtEnd(this String p_OriginalString, String p_StringToRemove)
		{
			p_OriginalString.NotNull(()=>p_OriginalString);
			p_StringToRemove.NotNull(()=>p_StringToRemove);

			string newString = p_OriginalString;
			if (newString.EndsWithIgnoreCase(p_StringToRemove))
			{
				// Cutting by the suffix length is valid because ordinal ignore-case matching keeps
				// the same character count: "file.DLL" with ".dll" gives "file".
				newString = newString.Substring(0, newString.Length - p_StringToRemove.Length);
			}
			return newString;
		}

		/// <summary>
		/// Ensures that a string starts with another string.
		/// if the string p_String does not start with p_ToStartWith, p_ToStartWith will be automatically added to the low of the returned value.
		///	If p_String or p_ToStartWith was null or empty, <exception cref="ArgumentNullException"></exception> or  <exception cref="ArgumentException"></exception> is thrown.
		/// </summary>
		/// <param name="p_String">The string to be searched in.</param>
		/// <param name="p_ToStartWith">To start with.</param>
		/// <returns>String</returns>
		public static string EnsureStartsWith(this String p_String, String p_ToStartWith)
		{
			p_String.NotNull(()=>p_String);
			p_ToStartWith.NotEmpty(()=>p_ToStartWith);

			var newString = p_String;
			// This check is case-sensitive and ordinal only on .NET Core; on .NET Framework this
			// overload uses the current culture, unlike the IgnoreCase helpers.
			if (!p_String.StartsWith(p_ToStartWith))
			{
				newString = p_ToStartWith + newString;
			}
			return newString;
		}

		/// <summary>
		/// Ensures that a string ends with another string.
		/// if the string p_String does not end with p_ToEndWith, p_ToEndWith will be automatically added to the low of the returned value.
		/// If p_String or p_ToEndWith was null or empty, <exception cref="ArgumentNullException"></exception> or  <exception cref="ArgumentException"></exception> is thrown.
		/// </summary>
		/// <param name="p_String">The string to be searched in.</param>
		/// <param name="p_ToEndWith">To end with.</param>
		/// <returns></returns>
		public static string EnsureEndsWith(this String p_String, String p_ToEndWith)
		{
			p_String.NotNull(()=>p_String);
			p_ToEndWith.NotEmpty(()=>p_ToEndWith);
			var newString = p_String;
			// Also a culture-sensitive, case-sensitive check, so "path/" passes unchanged while a
			// different-case suffix is appended again.
			if (!p_String.EndsWith(p_ToEndWith))
			{
				newString += p_ToEndWith;
			}
			return newString;
		}

		/// <summary>
		/// Ensures that a string ends with a slash. 
		/// if the string p_String does not end with slash, p_ToEndWith will be automatically added to the low of the returned value.
		/// If p_String or p_ToEndWith was null or empty, <exception cref="ArgumentNullException"></exception> or  <exception cref="ArgumentException"></exception> is thrown.
		/// </summary>
		/// <param name="p_String">The string to be searched in.</param>
		/// <returns></returns>
		public static string EnsureEndsWithSlash(this String p_String)
		{
			return p_String.EnsureEndsWith("/");
		}

		/// <summary>
		/// Split a string separated by pipes (|) to different strings.
		/// Every string is trimmed; empty string are removed.
		/// If p_String is null, <exception cref="ArgumentNullException"></exception> is thrown.
		/// </summary>
		/// <param name="p_String">The value to split.</param>
		/// <returns></returns>
		public static IEnumerable<String> SplitPipeSeparatedString(this string p_String)
		{
			p_String.NotNull(()=>p_String);
			// The result is lazy: trimming and filtering run on each enumeration. " a| |b " yields
			// "a" and "b".
			return p_String
				.Split('|')
				.Select((value) => value.Trim())
				.Where((value) => !string.IsNullOrEmpty(value));
		}

		/// <summary>
		/// Indicates whether the string p_String contains the string p_Substring.
		/// </summary>
		/// <param name="p_String">The string to be searched in.</param>
		/// <param name="p_SubString">The string to be searched for.</param>
		/// <returns>
		///		<value>true</value> if p_String contains p_Substring; otherwise, <value>false</value>.
		/// </returns>
		public static bool ContainsIgnoreCase(this string p_String, string p_SubString)
		{
			p_String.NotNull(()=>p_String);
			p_SubString.NotNull(()=>p_SubString);
			return p_String.IndexOf(p_SubString, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>
		/// Returns <value>true</value> when the 2 string are equal. A null value will be converted to an empty string.
		/// </summary>
		/// <param name="p_String1">The first string.</param>
		/// <param name="p_String2">The second string.</param>
		/// <returns>
		/// 	<value>true</value> if the 2 string are equal; otherwise, <value>false</value>.
		/// </returns>
		public static bool NullwiseEquals(string p_String1, string p_String2)
		{
            var string1 = p_String1 ?? string.Empty;
            var string2 = p_String2 ?? string.Empty;
            // Null and empty count as equal here, and the comparison is ordinal and
            // case-sensitive.
            return string1 == string2;
		}

		/// <summary>
		/// Concatenates the all string that are in the collection of strings p_Items. 
		/// The values will be separated with p_Separator
		/// If a string is null, an empty string is used instead.
		/// If one of parameters is null or empty, <exception cref="ArgumentNullException"></exception> and  <exception cref="ArgumentException"></exception> is thrown.
		/// </summary>
		/// <param name="p_Separator">The string to separate the strings</param>
		/// <param name="p_Items">A collection of string.</param>
		/// <returns></returns>
		public static string SafeJoin(string p_Separator, IEnumerable<string> p_Items)
		{
			// A null item collection returns an empty string, not an exception; only the separator
			// must be non-empty.
			p_Separator.NotEmpty(()=>p_Separator);
			var joinedString = string.Empty;
			if (p_Items != null)
			{
				joinedString = string.Join(p_Separator, p_Items.SelectOrDefault());
			}
			return joinedString;
		}

		/// <summary>
		/// Returns p_Value if is not null or empty. If it is, returns p_DefaultValue.
		/// If p_DefaultValue is null or empty, <exception cref="ArgumentNullException"></exception> and  <exception cref="ArgumentException"></exception> is thrown.
		/// </summary>
		/// <param name="p_Value">The value to test if is null or empty.</param>
		/// <param name="p_DefaultValue">The default value.</param>
		/// <returns></returns>
		public static string OrDefault(this string p_Value, string p_DefaultValue)
		{
			p_DefaultValue.NotEmpty(()=>p_DefaultValue);
			// Whitespace-only values count as present and are returned as they are.
			if (string.IsNullOrEmpty(p_Value))
				return p_DefaultValue;
			return p_Value;
		}

		/// <summary>
		/// Determines whether the specified string, which can be null is null.
		/// If the value is null, return an empty string.
		/// </summary>
		/// <param name="p_Value">The value to test if is null.</param>
		/// <returns></returns>
		public static string OrEmpty(this string p_Value)
		{
			return p_Value ?? string.Empty;
		}

		/// <summary>
		/// Removes the carriage returns and line feeds of a value written to the log, so that it can't forge log lines.
		/// </summary>
		public static string RemoveNewLines(this string p_Value)
		{
			return p_Value?.Replace("\r", string.Empty).Replace("\n", string.Empty);
		}
	}
}
