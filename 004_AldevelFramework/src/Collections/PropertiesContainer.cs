using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
	/// <summary>
	/// Represents a container that allow to hold any number of properties accessible by name (string).
	/// Useful for pluggable components.
	/// </summary>
	public abstract class PropertiesContainer<T> : IEnumerable<KeyValuePair<String, T>>
	{
		/// <summary>
		/// Uses the default string comparer, so property names are case-sensitive.
		/// </summary>
		private readonly IDictionary<string, T> m_InternalValues;

		/// <summary>
		/// This object must be returned by any Get operation on a property that has not been previously set.
		/// </summary>
		public T DefaultValue { get; protected set; }

		protected PropertiesContainer()
		{
			m_InternalValues = new Dictionary<string, T>();
			// Subclasses may replace DefaultValue. A property explicitly set to the same value
			// cannot be told apart from an unset one through Get.
			DefaultValue = default(T);
		}

		#region IEnumerable implementation
		/// <summary>
		/// Gets the enumerator for the AdditionalValues hashtable.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<KeyValuePair<String, T>> GetEnumerator()
		{
			// Yields only names that were explicitly set. DefaultValue never appears here.
			return m_InternalValues.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Get the value of a property by its name.
		/// </summary>
		/// <param name="p_PropertyName">The name of the property.</param>
		/// <returns>The value of the property or the default value if the property has not been set.</returns>
		public virtual T Get(string p_PropertyName)
		{
			Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

			T value;
			// An absent name returns DefaultValue instead of throwing.
			return m_InternalValues.TryGetValue(p_PropertyName, out value) ? value : DefaultValue;
		}

		/// <summary>
		/// Set the value of a property.
		/// </summary>
		/// <param name="p_PropertyName">The name of the property.</param>
		/// <param name="p_PropertyValue">The value to assign to the property.</param>
		public virtual void Set(string p_PropertyName, T p_PropertyValue)
		{
			Precondition.NotEmpty(p_PropertyName, () => p_PropertyName);

			// Overwrites any earlier value for the same name.
			m_InternalValues[p_PropertyName] = p_PropertyValue;
		}

		#region Private members
		/// <summary>
		/// Gets the enumerator for the AdditionalValues hashtable.
		/// </summary>
		/// <returns></returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_InternalValues.AsEnumerable().GetEnumerator();
		}
		#endregion
	}
}
