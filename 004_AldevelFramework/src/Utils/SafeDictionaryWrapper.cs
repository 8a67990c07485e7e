using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Collections;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Wrapper class around the Sitecore.Collections.SafeDictionary class
  /// </summary>
  public class SafeDictionaryWrapper<TKey, TValue> : IDictionary<TKey, TValue>
  {
    private readonly SafeDictionary<TKey, TValue> m_Dictionary;
  
    /// <summary>
    /// Instantiates a SafeDictionaryWrapper with a given SafeDictionary
    /// </summary>
    /// <param name="p_SafeDictionary">Dictionary that will be wrapped</param>
    public SafeDictionaryWrapper(SafeDictionary<TKey, TValue> p_SafeDictionary)
    {
      Precondition.NotNull(p_SafeDictionary, () => p_SafeDictionary);

      m_Dictionary = p_SafeDictionary;
    }

    #region IDictionary<TKey,TValue> implementation

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An enumerator that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
      return m_Dictionary.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    /// <filterpriority>2</filterpriority>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
    /// </summary>
    /// <param name="p_Item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
    /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.</exception>
    public void Add(KeyValuePair<TKey, TValue> p_Item)
    {
      // KeyValuePair is a struct, so this check can never fail.
      Precondition.NotNull(p_Item, () => p_Item);

      // Adding an existing key follows SafeDictionary's own Add behavior.
      m_Dictionary.Add(p_Item.Key, p_Item.Value);
    }

    /// <summary>
    /// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
    /// </summary>
    /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only. </exception>
    public void Clear()
    {
      m_Dictionary.Clear();
    }

    /// <summary>
    /// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
    /// </summary>
    /// <returns>
    /// true if <paramref name="p_Item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
    /// </returns>
    /// <param name="p_Item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
    public bool Contains(KeyValuePair<TKey, TValue> p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // Matches on both key and value, using the value type's default equality.
      return m_Dictionary.Contains(p_Item);
    }

    /// <summary>
    /// Copies the elements of the dictionary to an array, starting at the given array index.
    /// </summary>
    public void CopyTo(KeyValuePair<TKey, TValue>[] p_Array, int p_ArrayIndex)
    {
      foreach (var item in m_Dictionary)
      {
        // No bounds check here; a target array that is too small throws IndexOutOfRangeException
        // partway, leaving earlier items copied.
        p_Array[p_ArrayIndex++] = item;
      }
    }
    
    /// <summary>
    /// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
    /// </summary>
    /// <returns>
    /// true if <paramref name="p_Item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if <paramref name="p_Item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
    /// </returns>
    /// <param name="p_Item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
    /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.</exception>
    public bool Remove(KeyValuePair<TKey, TValue> p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // Removes by key alone, so the item's value is not compared.
      return Remove(p_Item.Key);
    }

    /// <summary>
    /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
    /// </summary>
    /// <returns>
    /// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
    /// </returns>
    public int Count
    {
      get
      {
        return m_Dictionary.Count;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
    /// </summary>
    /// <returns>
    /// true if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.
    /// </returns>
    public bool IsReadOnly
    {
      get
      {
        return m_Dictionary.ReadOnly;
      }
    }

    /// <summary>
    /// Determines whether the <see cref="T:System.Collections.Generic.IDictionary`2"/> contains an element with the specified key.
    /// </summary>
    /// <returns>
    /// true if the <see cref="T:System.Collections.Generic.IDictionary`2"/> contains an element with the key; otherwise, false.
    /// </returns>
    /// <param name="p_Key">The key to locate in the <see cref="T:System.Collections.Generic.IDictionary`2"/>.</param>
    public bool ContainsKey(TKey p_Key)
    {
      return m_Dictionary.ContainsKey(p_Key);
    }

    /// <summary>
    /// Adds an element with the provided key and value to the <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </summary>
    /// <param name="p_Key">The object to use as the key of the element to add.</param>
    /// <param name="p_Value">The object to use as the value of the element to add.</param>
    /// <exception cref="T:System.ArgumentException">An element with the same key already exists in the <see cref="T:System.Collections.Generic.IDictionary`2"/>.</exception>
    /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IDictionary`2"/> is read-only.</exception>
    public void Add(TKey p_Key, TValue p_Value)
    {
      m_Dictionary.Add(p_Key, p_Value);
    }

    /// <summary>
    /// Removes the element with the specified key from the <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </summary>
    /// <returns>
    /// true if the element is successfully removed; otherwise, false. This method also returns false if <paramref name="p_Key"/> was not found in the original <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </returns>
    /// <param name="p_Key">The key of the element to remove.</param>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="p_Key"/> is null.</exception>
    /// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IDictionary`2"/> is read-only.</exception>
    public bool Remove(TKey p_Key)
    {
      // Checks first so the return value reports whether anything was removed.
      if (ContainsKey(p_Key))
      {
        m_Dictionary.Remove(p_Key);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <returns>
    /// true if <paramref name="p_Key"/> was found; otherwise, false.
    /// </returns>
    /// <param name="p_Key">The key whose value to get.</param>
    /// <param name="p_Value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the <paramref name="p_Value"/> parameter. This parameter is passed uninitialized.</param>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="p_Key"/> is null.</exception>
    public bool TryGetValue(TKey p_Key, out TValue p_Value)
    {
      bool containsKey = ContainsKey(p_Key);

      // Looks the key up twice; a removal by another thread in between would change what the
      // indexer returns.
      p_Value = containsKey == false ? default(TValue) : this[p_Key];

      return containsKey;
    }

    /// <summary>
    /// Gets or sets the element with the specified key.
    /// </summary>
    /// <returns>
    /// The element with the specified key.
    /// </returns>
    /// <param name="p_Key">The key of the element to get or set.</param>
    /// <exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IDictionary`2"/> is read-only.</exception>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="p_Key"/> is null.</exception>
    public TValue this[TKey p_Key]
    {
      get
      {
        return m_Dictionary[p_Key];
      }
      set
      {
        m_Dictionary[p_Key] = value;
      }
    }

    /// <summary>
    /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"/> containing the keys of the <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.Generic.ICollection`1"/> containing the keys of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </returns>
    public ICollection<TKey> Keys
    {
      get
      {
        // Returns an array copy, so later changes to the dictionary are not reflected and adding
        // to it throws.
        return m_Dictionary.ToKeyArray();
      }
    }

    /// <summary>
    /// Gets an <see cref="T:System.Collections.Generic.ICollection`1"/> containing the values in the <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.Generic.ICollection`1"/> containing the values in the object that implements <see cref="T:System.Collections.Generic.IDictionary`2"/>.
    /// </returns>
    public ICollection<TValue> Values
    {
      get
      {
        // Returns an array copy, so later changes to the dictionary are not reflected and adding
        // to it throws.
        return m_Dictionary.ToValueArray();
      }
    }

    #endregion
  }
}
