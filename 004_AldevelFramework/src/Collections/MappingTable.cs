using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.Log;
using System.Linq;

namespace Aldevel.Framework.Collections
{
	/// <summary>
	/// This class is used to centralize mapping values. Since enums require mapping, this class is typically used to map enum values to text for DB storage, or other enum values for appropriate mapping.
	/// </summary>
	public class MappingTable<TTarget, TSource>
		where TTarget : struct
		where TSource : struct
	{
		#region Fields
		/// <summary>
		/// A list of pairs rather than a dictionary, so one target may map to several sources and
		/// the reverse. Lookups are linear and return the first-added match.
		/// </summary>
		private readonly IList<KeyValuePair<TTarget, TSource>> m_Mappings;
		private readonly ILogger m_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MappingTable{TTarget,TSource}"/> class.
		/// </summary>
		public MappingTable()
		{
			m_Mappings = new List<KeyValuePair<TTarget, TSource>>();
		}

		/// <summary>
		/// Adds a new mapping entry of type <typeparamref name="TSource"/> to type
		/// <typeparamref name="TTarget" />.
		/// </summary>
		/// <param name="p_Target">The target value.</param>
		/// <param name="p_Source">The source value.</param>
		/// <returns>The instance of the <see cref="MappingTable{TTarget, TSource}"/> container.</returns>
		public MappingTable<TTarget, TSource> Add(TTarget p_Target, TSource p_Source)
		{
			// Only an identical pair is skipped. Returning this allows chaining, as in Add(A,
			// X).Add(B, Y).
			if(!m_Mappings.Any(mapping => mapping.Key.Equals(p_Target) && mapping.Value.Equals(p_Source)))
			{
				m_Mappings.Add(new KeyValuePair<TTarget, TSource>(p_Target, p_Source));
			}
			return this;
		}

		/// <summary>
		/// Converts the source value to a target value.
		/// </summary>
		/// <param name="p_Source">The source enum to convert.</param>
		/// <returns>The target value corresponding to the <paramref name="p_Source"/> parameter.</returns>
		/// <exception cref="InvalidOperationException">Thrown if no mapping was found.</exception>
		public TTarget ToTarget(TSource p_Source)
		{
			TTarget value;
			
			try
			{
				// First throws InvalidOperationException when nothing matches, and that exception
				// is rewrapped with the value in the message. After Add(T1, S1).Add(T2, S1),
				// ToTarget(S1) returns T1.
				value = m_Mappings.First(mapping => mapping.Value.Equals(p_Source)).Key;
			}
			catch(InvalidOperationException invalidOperationException)
			{
				throw new InvalidOperationException(string.Format("No mapping found for source value \"{0}\".", p_Source), invalidOperationException);
			}
			
			return value;
		}

		/// <summary>
		/// Converts the source value to a target value. If no mapping is found, the default value
		/// is returned.
		/// </summary>
		/// <param name="p_Source">The source enum.</param>
		/// <param name="p_DefaultTarget">The default target value if no matches are found.</param>
		/// <returns>
		/// The target value corresponding to the <paramref name="p_Source"/> parameter.
		/// </returns>
		public TTarget ToTarget(TSource p_Source, TTarget p_DefaultTarget)
		{
			TTarget value;
			try
			{
				// A miss costs a thrown and caught exception plus a debug log entry before the
				// default is returned.
				value = ToTarget(p_Source);
			}
			catch(InvalidOperationException invalidOperationException)
			{
				m_Logger.Debug("No mapping found, returning defaultValue.", invalidOperationException);
				value = p_DefaultTarget;
			}
			return value;
		}

		/// <summary>
		/// Converts the target value to a source value.
		/// </summary>
		/// <param name="p_Target">The target value.</param>
		/// <returns>The source value corresponding to the <paramref name="p_Target"/> parameter.</returns>
		/// <exception cref="InvalidOperationException">Thrown if no mapping was found.</exception>
		public TSource ToSource(TTarget p_Target)
		{
			TSource value;

			try
			{
				// Mirrors ToTarget: the first-added pair with this target decides.
				value = m_Mappings.First(mapping => mapping.Key.Equals(p_Target)).Value;
			}
			catch(InvalidOperationException invalidOperationException)
			{
				throw new InvalidOperationException(string.Format("No mapping found for target value \"{0}\".", p_Target), invalidOperationException);
			}
			return value;
		}

		/// <summary>
		/// Converts the target value to a source value. If no mapping is found, the default value is
		/// returned.
		/// </summary>
		/// <param name="p_Target">The target value.</param>
		/// <param name="p_DefaultSource">The default source value if no match can be found.</param>
		/// <returns>
		/// The source value corresponding to the <paramref name="p_Target"/> parameter.
		/// </returns>
		public TSource ToSource(TTarget p_Target, TSource p_DefaultSource)
		{
			TSource value;
			try
			{
				value = ToSource(p_Target);
			}
			catch(InvalidOperationException invalidOperationException)
			{
				m_Logger.Debug("No mapping found, returning default value.", invalidOperationException);
				value = p_DefaultSource;
			}
			return value;
		}
	}
}
