using System;
using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
	/// <summary>
	/// Contains methods for manipulating a non-generic list.
	/// </summary>
	/// <typeparam name="T">
	/// </typeparam>
	public abstract class ListWrapper<T> : IList<T>
	{
		/// <summary>
		/// Writes store items as given, and reads convert them through ConvertValue.
		/// </summary>
		private readonly IList m_List;

		/// <summary>
		/// When implemented, this method takes an object value from the inner non-generic
		/// list and converts it to the approprite type used by the current instance.
		/// </summary>
		/// <param name="p_Value">
		/// The value object obtained from the inner non-generic list.
		/// </param>
		/// <returns>
		/// A value of T type to use by the current instance.
		/// </returns>
		protected abstract T ConvertValue(object p_Value);

		/// <summary>
		/// Gets the number of elements contained in the <see cref="ListWrapper{T}"/>.
		/// </summary>
		/// <value>
		/// The number of elements contained in the <see cref="ListWrapper{T}"/>.
		/// </value>
		public int Count
		{
			get { return m_List.Count; }
		}


		/// <summary>
		/// Gets a value indicating whether the <see cref="ListWrapper{T}"/> is read-only.
		/// </summary>
		/// <value>
		/// true if the <see cref="ListWrapper{T}"/> is read-only; otherwise, false.
		/// </value>
		public bool IsReadOnly
		{
			get { return m_List.IsReadOnly; }
		}


		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value>
		/// </value>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// The index is not a valid index in the <see cref="ListWrapper{T}"/>.
		/// </exception>
		public T this[int p_Index]
		{
			get
			{
				// Null entries return default(T) without calling ConvertValue. The enumerator does
				// not do this and passes null entries to ConvertValue.
				object value = m_List[p_Index];
				if (value == null)
				{
					return default(T);
				}
				return ConvertValue(value);
			}
			// Stored without conversion, so ConvertValue must accept T values as well as
			// pre-existing entries.
			set { m_List[p_Index] = value; }
		}

		/// <summary>
		/// Determines the index of a specific item in the <see cref="ListWrapper{T}"/>.
		/// </summary>
		/// <param name="p_Item">
		/// The object to locate in the <see cref="ListWrapper{T}"/>.
		/// </param>
		/// <returns>
		/// The index of item if found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(T p_Item)
		{
			// Searches with the inner list's equality on the boxed item. Boxed value types compare
			// by value.
			return m_List.IndexOf(p_Item);
		}

		/// <summary>
		/// Inserts an item to the <see cref="ListWrapper{T}"/> at the specified index.
		/// </summary>
		/// <param name="p_Index">
		/// The zero-based index at which item should be inserted.
		/// </param>
		/// <param name="p_Item">
		/// The object to insert into the <see cref="ListWrapper{T}"/>.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="ListWrapper{T}"/> is read-only.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// index is not a valid index in the <see cref="ListWrapper{T}"/>.
		/// </exception>
		public void Insert(int p_Index, T p_Item)
		{
			m_List.Insert(p_Index, p_Item);
		}

		/// <summary>
		/// Removes the <see cref="ListWrapper{T}"/> item at the specified index.
		/// </summary>
		/// <param name="p_Index">
		/// The zero-based index of the item to remove.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="ListWrapper{T}"/> is read-only.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// index is not a valid index in the <see cref="ListWrapper{T}"/>.
		/// </exception>
		public void RemoveAt(int p_Index)
		{
			m_List.RemoveAt(p_Index);
		}

		/// <summary>
		/// Adds an item to the <see cref="ListWrapper{T}"/>.
		/// </summary>
		/// <param name="p_Item">
		/// The object to add to the <see cref="ListWrapper{T}"/>.
		/// </param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="ListWrapper{T}"/> is read-only.
		/// </exception>
		public void Add(T p_Item)
		{
			m_List.Add(p_Item);
		}

		/// <summary>
		/// Removes all items from the <see cref="ListWrapper{T}"/>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="ListWrapper{T}"/> is read-only.
		/// </exception>
		public void Clear()
		{
			m_List.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="ListWrapper{T}"/> contains a specific value.
		/// </summary>
		/// <param name="p_Item">
		/// The object to locate in the <see cref="ListWrapper{T}"/>.
		/// </param>
		/// <returns>
		/// true if p_Item is found in the <see cref="ListWrapper{T}"/>; otherwise, false.
		/// </returns>
		public bool Contains(T p_Item)
		{
			return m_List.Contains(p_Item);
		}

		/// <summary>
		/// Copies the elements of the <see cref="ListWrapper{T}"/> to an <see cref="T:System.Array"/>,
		/// starting at a particular <see cref="T:System.Array"/> index.
		/// </summary>
		/// <param name="p_Array">
		/// The one-dimensional <see cref="T:System.Array"/> that is the destination of
		/// the elements copied from <see cref="ListWrapper{T}"/>. The <see cref="T:System.Array"/>
		/// must have zero-based indexing.
		/// </param>
		/// <param name="p_ArrayIndex">
		/// The zero-based index in array at which copying begins.
		/// </param>
		/// <exception cref="T:System.ArgumentException">
		/// The number of elements in the source <see cref="ListWrapper{T}"/> is
		/// greater than the available space from arrayIndex to the end of the destination
		/// array.-or- Type cannot be cast automatically to the type of the destination
		/// array.
		/// </exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// arrayIndex is less than zero.
		/// </exception>
		public void CopyTo(T[] p_Array, int p_ArrayIndex)
		{
			// The items are collected by enumerating this wrapper, so they are converted before
			// copying. Array.Copy raises for a null array, a bad index or too little room.
			List<T> list = new List<T>();
			foreach (T item in this)
			{
				list.Add(item);
			}
			T[] items = list.ToArray();
			Array.Copy(items, 0, p_Array, p_ArrayIndex, items.Length);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="ListWrapper{T}"/>.
		/// </summary>
		/// <param name="p_Item">
		/// The object to remove from the <see cref="ListWrapper{T}"/>.
		/// </param>
		/// <returns>
		/// true if item was successfully removed from the <see cref="ListWrapper{T}"/>;
		/// otherwise, false. This method also returns false if item is not found in the
		/// original <see cref="ListWrapper{T}"/>.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="ListWrapper{T}"/> is read-only.
		/// </exception>
		public bool Remove(T p_Item)
		{
			bool removed = false;
			// IList.Remove is silent for a missing item, so the check gives the return value its
			// meaning.
			if (m_List.Contains(p_Item))
			{
				m_List.Remove(p_Item);
				removed = true;
			}
			return removed;
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the
		/// collection.
		/// </returns>
		public IEnumerator<T> GetEnumerator()
		{
			return new Enumerator(m_List.GetEnumerator(), ConvertValue);
		}

		/// <summary>
		/// Exists only for convenience. It does not correspond to any defind interface.
		/// </summary>
		/// <param name="p_Obj">
		/// </param>
		/// <returns>
		/// </returns>
		public override bool Equals(object p_Obj)
		{
			ListWrapper<T> other = p_Obj as ListWrapper<T>;
			return m_List.Equals(other != null ? other.m_List : p_Obj);
		}

		/// <summary>
		/// Exists only for convenience. It does not correspond to any defind interface.
		/// </summary>
		/// <returns>
		/// </returns>
		public override int GetHashCode()
		{
			return m_List.GetHashCode();
		}

		#region Internal Enumerator class
		/// <summary>
		/// Adapts the inner enumerator and calls the converter on every read of Current, including
		/// for null entries.
		/// </summary>
		private class Enumerator : IEnumerator<T>
		{
			private readonly IEnumerator m_Enumerator;
			private readonly Func<object, T> m_ConvertValueDelegate;

			public T Current
			{
				get { return m_ConvertValueDelegate(m_Enumerator.Current); }
			}

			object IEnumerator.Current
			{
				get { return m_ConvertValueDelegate(m_Enumerator.Current); }
			}

			#region IDisposable Members
			public void Dispose()
			{
			}
			#endregion

			public Enumerator(IEnumerator p_Enumerator, Func<object, T> p_ConvertValueDelegate)
			{
				Precondition.NotNull(p_Enumerator, () => p_Enumerator);
				Precondition.NotNull(p_ConvertValueDelegate, () => p_ConvertValueDelegate);
				m_Enumerator = p_Enumerator;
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
			return new Enumerator(m_List.GetEnumerator(), ConvertValue);
		}
		#endregion

		protected ListWrapper(IList p_List)
		{
			// A null argument gives a fresh ArrayList. A given list is shared, so changes through
			// the wrapper show in it.
			m_List = p_List ?? new ArrayList();
		}
	}
}
