using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
	/// <summary>
	/// Provide a type-safe wrapper around a non-generic dictionary.
	/// </summary>
	/// <typeparam name="TKey">
	/// The key type of the dictionary.
	/// </typeparam>
	/// <typeparam name="TValue">
	/// The value type of the dictionary.
	/// </typeparam>
	public abstract class DictionaryWrapper<TKey, TValue> : IDictionary<TKey, TValue>, IDictionary
	{
		/// <summary>
		/// Writes pass the typed key and value straight into this dictionary, and reads convert
		/// them back through ConvertKey and ConvertValue.
		/// </summary>
		private readonly IDictionary m_Dictionary;

		/// <summary>
		/// When implemented, this method takes an object key from the inner non-generic
		/// dictionary and converts it to the approprite type used by the current instance.
		/// </summary>
		/// <param name="p_InnerKey">
		/// The key object obtained from the inner non-generic dictionary.
		/// </param>
		/// <returns>
		/// A value of TKey type to use by the current instance.
		/// </returns>
		protected abstract TKey ConvertKey(object p_InnerKey);

		/// <summary>
		/// When implemented, this method takes an object value from the inner non-generic
		/// dictionary and converts it to the approprite type used by the current instance.
		/// </summary>
		/// <param name="p_InnerValue">
		/// The value object obtained from the inner non-generic dictionary.
		/// </param>
		/// <returns>
		/// A value of TValue type to use by the current instance.
		/// </returns>
		protected abstract TValue ConvertValue(object p_InnerValue);

		#region IDictionary<TKey,TValue> Members
		/// <summary>
		/// Takes a key and a value and adds a new corresponding entry in the inner dictionary.
		/// </summary>
		/// <param name="p_Key">
		/// A key of TKey type that is added as a key object to the inner
		/// non-generic dictionary.
		/// </param>
		/// <param name="p_Value">
		/// A value of TValue type that is added as a value object to the inner
		/// non-generic dictionary.
		/// </param>
		public void Add(TKey p_Key, TValue p_Value)
		{
			// Nothing is converted on the way in. ConvertKey and ConvertValue must therefore
			// accept the TKey and TValue objects stored here, as well as whatever the inner
			// dictionary already held.
			m_Dictionary.Add(p_Key, p_Value);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="DictionaryWrapper{TKey,TValue}"/>
		/// contains an element with the specified key.
		/// </summary>
		/// <param name="p_Key">
		/// The key to locate in the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </param>
		/// <returns>
		/// true if the <see cref="DictionaryWrapper{TKey,TValue}"/> contains an element
		/// with the specified key; otherwise, false.
		/// </returns>
		public bool ContainsKey(TKey p_Key)
		{
			// Lookup uses the inner dictionary's own equality on the boxed key.
			return m_Dictionary.Contains(p_Key);
		}


		/// <summary>
		/// Gets a value indicating the number of elements contained
		/// in the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <value>
		/// The number of elements contained in the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </value>
		public int Count
		{
			get { return m_Dictionary.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="DictionaryWrapper{TKey,TValue}"/> is
		/// read-only.
		/// </summary>
		/// <value>
		/// true if the <see cref="DictionaryWrapper{TKey,TValue}"/> is read-only; otherwise, false.
		/// </value>
		public bool IsReadOnly
		{
			get { return m_Dictionary.IsReadOnly; }
		}

		/// <summary>
		/// Gets the value for the specified key.
		/// </summary>
		/// <value>
		/// The value associated with the specified key.
		/// </value>
		public TValue this[TKey p_Key]
		{
			// For a missing key, a Hashtable or the default Dictionary<object, object> returns
			// null through IDictionary instead of throwing, so ConvertValue then receives null.
			get { return ConvertValue(m_Dictionary[p_Key]); }
			set { m_Dictionary[p_Key] = value; }
		}

		/// <summary>
		/// Gets an <see cref="T:System.Collections.Generic.ICollection`1"/> containing the keys of this
		/// <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <value>
		/// An <see cref="T:System.Collections.Generic.ICollection`1"/> containing the keys of this
		/// <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </value>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.ICollection`1"/> containing the keys of this
		/// <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </returns>
		public ICollection<TKey> Keys
		{
			get
			{
				// Builds a new converted list on every call. Changes to this list do not reach the
				// dictionary, and later dictionary changes do not appear in it.
				List<TKey> list = new List<TKey>();
				foreach (object key in m_Dictionary.Keys)
				{
					list.Add(ConvertKey(key));
				}
				return list;
			}
		}

		/// <summary>
		/// Removes the value with the specified key from this <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <param name="p_Key">
		/// The key of the element to remove.
		/// </param>
		/// <returns>
		/// true if the element is successfully found and removed; otherwise, false.  This
		/// method returns false if key is not found in the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </returns>
		public bool Remove(TKey p_Key)
		{
			bool removed = false;
			// IDictionary.Remove is silent for a missing key, so the check is what makes the
			// return value mean "found and removed".
			if (m_Dictionary.Contains(p_Key))
			{
				m_Dictionary.Remove(p_Key);
				removed = true;
			}
			return removed;
		}

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <param name="p_Key">
		/// The key whose value to get.
		/// </param>
		/// <param name="p_Value">
		/// When this method returns, the value associated with the specified key, if
		/// the key is found; otherwise, a defaut value. This parameter is passed uninitialized.
		/// </param>
		/// <returns>
		/// true if the element implementing the <see cref="DictionaryWrapper{TKey,TValue}"/>
		/// contains an element with the specified key; otherwise, false.
		/// </returns>
		public bool TryGetValue(TKey p_Key, out TValue p_Value)
		{
			// Assigned before the try so the caller gets default(TValue) even when the lookup or
			// the conversion throws.
			p_Value = default(TValue);
			bool foundValue = false;

			// Any exception from the lookup or from ConvertValue is reported as "not found" rather
			// than propagated.
			try
			{
				if (m_Dictionary.Contains(p_Key))
				{
					p_Value = ConvertValue(m_Dictionary[p_Key]);
					foundValue = true;
				}
			}
			catch (Exception)
			{
			}

			return foundValue;
		}

		/// <summary>
		/// Gets an <see cref="T:System.Collections.Generic.ICollection`1"/> containing the values in
		/// the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <value>
		/// An <see cref="T:System.Collections.Generic.ICollection`1"/> containing the values in the
		/// <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </value>
		/// <returns>
		/// An <see cref="T:System.Collections.Generic.ICollection`1"/> containing the values in the
		/// <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </returns>
		public ICollection<TValue> Values
		{
			get
			{
				List<TValue> list = new List<TValue>();
				foreach (object value in m_Dictionary.Values)
				{
					list.Add(ConvertValue(value));
				}
				return list;
			}
		}
		#endregion
		
		#region ICollection<KeyValuePair<TKey,TValue>> Members
		/// <summary>
		/// Adds an item to the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <param name="p_Item">
		/// The object to add to the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="DictionaryWrapper{TKey,TValue}"/> is read-only.
		/// </exception>
		public void Add(KeyValuePair<TKey, TValue> p_Item)
		{
			m_Dictionary.Add(p_Item.Key, p_Item.Value);
		}

		/// <summary>
		/// Removes all items from the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="DictionaryWrapper{TKey,TValue}"/> is read-only.
		/// </exception>
		public void Clear()
		{
			m_Dictionary.Clear();
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="DictionaryWrapper{TKey,TValue}"/>
		/// contains a specific value.
		/// </summary>
		/// <param name="p_Item">
		/// The object to locate in the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </param>
		/// <returns>
		/// true if item is found in the <see cref="DictionaryWrapper{TKey,TValue}"/>;
		/// otherwise, false.
		/// </returns>
		public bool Contains(KeyValuePair<TKey, TValue> p_Item)
		{
			if (m_Dictionary.Contains(p_Item.Key))
			{
				// A pair matches only when the key exists and the converted stored value Equals
				// the given value. The stored value's Equals decides, not the argument's.
				return this[p_Item.Key].Equals(p_Item.Value);
			}

			return false;
		}

		/// <summary>
		/// Copies the elements of the <see cref="DictionaryWrapper{TKey,TValue}"/> to an <see cref="T:System.Array"/>,
		/// starting at a particular <see cref="T:System.Array"/> index.
		/// </summary>
		/// <param name="p_Array">
		/// The one-dimensional <see cref="T:System.Array"/> that is the destination of
		/// the elements copied from <see cref="DictionaryWrapper{TKey,TValue}"/>. The <see cref="T:System.Array"/>
		/// must have zero-based indexing.
		/// </param>
		/// <param name="p_ArrayIndex">
		/// The zero-based index in array at which copying begins.
		/// </param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The specified <see cref="T:System.Array"/> is a null reference.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// p_ArrayIndex is less than zero.
		/// </exception>
		/// <exception cref="T:System.ArgumentException">
		/// The number of elements in the source <see cref="DictionaryWrapper{TKey,TValue}"/>
		/// is greater than the available space from p_ArrayIndex to the end of the destination array.
		/// </exception>
		public void CopyTo(KeyValuePair<TKey, TValue>[] p_Array, int p_ArrayIndex)
		{
			// The pairs are collected by enumerating this wrapper, so every pair is converted first.
			// Array.Copy then throws for a null array, a negative index or too little room.
			List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>();
			foreach (KeyValuePair<TKey, TValue> pair in this)
			{
				list.Add(pair);
			}
			KeyValuePair<TKey, TValue>[] pairs = list.ToArray();
			Array.Copy(pairs, 0, p_Array, p_ArrayIndex, pairs.Length);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </summary>
		/// <param name="p_Item">
		/// The object to remove from the <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </param>
		/// <returns>
		/// true if item was successfully removed from the <see cref="DictionaryWrapper{TKey,TValue}"/>;
		/// otherwise, false. This method also returns false if item is not found in the original
		/// <see cref="DictionaryWrapper{TKey,TValue}"/>.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="DictionaryWrapper{TKey,TValue}"/> is read-only.
		/// </exception>
		public bool Remove(KeyValuePair<TKey, TValue> p_Item)
		{
			bool removed = false;
			// Removes the key only when the stored value also matches, unlike Remove(TKey).
			if (this.Contains(p_Item))
			{
				m_Dictionary.Remove(p_Item.Key);
				removed = true;
			}
			return removed;
		}
		#endregion

		#region IEnumerable<KeyValuePair<TKey,TValue>> Members
		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the
		/// collection.
		/// </returns>
		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Conversion happens lazily on each read of Current, not while building the
			// enumerator.
			return new DictionaryWrapper<TKey, TValue>.Enumerator(m_Dictionary.GetEnumerator(), ConvertKey, ConvertValue);
		}
		#endregion

		#region Internal Enumerator class
		/// <summary>
		/// Adapts the inner IDictionaryEnumerator to typed pairs. Each read of Current calls both
		/// converters again, so reading Current twice converts twice.
		/// </summary>
		private class Enumerator : IEnumerator<KeyValuePair<TKey, TValue>>
		{
			private readonly IDictionaryEnumerator m_Enumerator;
			private readonly Func<object, TKey> m_ConvertKeyDelegate;
			private readonly Func<object, TValue> m_ConvertValueDelegate;

			#region IEnumerator<KeyValuePair<TKey,TValue>> Members
			

			public KeyValuePair<TKey, TValue> Current
			{
				get { return new KeyValuePair<TKey, TValue>(m_ConvertKeyDelegate(m_Enumerator.Entry.Key), m_ConvertValueDelegate(m_Enumerator.Entry.Value)); }
			}
			#endregion

			#region IEnumerator Members
			object IEnumerator.Current
			{
				get { return new KeyValuePair<TKey, TValue>(m_ConvertKeyDelegate(m_Enumerator.Entry.Key), m_ConvertValueDelegate(m_Enumerator.Entry.Value)); }
			}
			#endregion

			#region IDisposable Members
			/// <summary>
			/// Nothing to release, because IDictionaryEnumerator is not disposable.
			/// </summary>
			public void Dispose()
			{
			}
			#endregion

			public Enumerator(IDictionaryEnumerator p_Enumerator, Func<object, TKey> p_ConvertKeyDelegate, Func<object, TValue> p_ConvertValueDelegate)
			{
				Precondition.NotNull(p_Enumerator, () => p_Enumerator);
				Precondition.NotNull(p_ConvertKeyDelegate, () => p_ConvertKeyDelegate);
				Precondition.NotNull(p_ConvertValueDelegate, () => p_ConvertValueDelegate);
				m_Enumerator = p_Enumerator;
				m_ConvertKeyDelegate = p_ConvertKeyDelegate;
				m_ConvertValueDelegate = p_ConvertValueDelegate;
			}

			#region IEnumerator Members

			public bool MoveNext()
			{
				return m_Enumerator.MoveNext();
			}

			public void Reset()
			{
				m_Enumerator.Reset();
			}

			#endregion
		}
		#endregion

		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new Enumerator(m_Dictionary.GetEnumerator(), ConvertKey, ConvertValue);
		}
		#endregion

		#region ICollection Members

		/// <summary>
		/// The non-generic members below pass the inner objects through without ConvertKey or
		/// ConvertValue. Callers using IDictionary see raw stored objects.
		/// </summary>
		int ICollection.Count
		{
			get { return m_Dictionary.Count; }
		}

		bool ICollection.IsSynchronized
		{
			get { return m_Dictionary.IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return m_Dictionary.SyncRoot; }
		}

		/// <summary>
		/// Copies the inner entries unconverted, unlike the typed CopyTo.
		/// </summary>
		void ICollection.CopyTo(Array p_Array, int p_Index)
		{
			m_Dictionary.CopyTo(p_Array, p_Index);
		}
		#endregion

		#region IDictionary Members

		object IDictionary.this[object p_Key]
		{
			get { return m_Dictionary[p_Key]; }
			set { m_Dictionary[p_Key] = value; }
		}

		bool IDictionary.IsFixedSize
		{
			get { return m_Dictionary.IsFixedSize; }
		}

		bool IDictionary.IsReadOnly
		{
			get { return m_Dictionary.IsReadOnly; }
		}

		/// <summary>
		/// Returns the live inner key collection, unlike the typed Keys, which is a converted
		/// snapshot.
		/// </summary>
		ICollection IDictionary.Keys
		{
			get { return m_Dictionary.Keys; }
		}

		ICollection IDictionary.Values
		{
			get { return m_Dictionary.Values; }
		}

		void IDictionary.Add(object p_Key, object p_Value)
		{
			m_Dictionary.Add(p_Key, p_Value);
		}

		void IDictionary.Clear()
		{
			m_Dictionary.Clear();
		}

		bool IDictionary.Contains(object p_Key)
		{
			return m_Dictionary.Contains(p_Key);
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return m_Dictionary.GetEnumerator();
		}

		void IDictionary.Remove(object p_Key)
		{
			m_Dictionary.Remove(p_Key);
		}
		#endregion

		protected DictionaryWrapper(IDictionary p_Dictionary)
		{
			// A null argument gives a fresh empty Dictionary<object, object>, so the inner
			// dictionary is never null. A given dictionary is shared, so changes through the
			// wrapper show in it.
			m_Dictionary = p_Dictionary ?? new Dictionary<object, object>();
		}
	}
}
