/*
 * Wraps one cached element and records, in local time, when Element was last read or written.
 */
using System;

namespace Aldevel.Framework.CNL
{
	public class DatedCacheItem<TElement>
	{
		#region Fields
		private TElement m_Element;
		#endregion

		#region Properties
		public DateTime LastAccessed { get; private set; }
		#endregion

		public TElement Element
		{
			get 
 			{ 
				LastAccessed = DateTime.Now;
				return m_Element; 
			}
			set 
 			{
				LastAccessed = DateTime.Now; 
				m_Element = value; 
			}
		}

		public DatedCacheItem(TElement p_Item)
		{
			Precondition.NotNull(p_Item, () => p_Item);
			// Assigning through the setter stamps LastAccessed at construction.
			Element = p_Item;
		}

	}
}
