using System.Collections;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
	/// <summary>
	/// Wraps a non-generic list that would only contain value types.
	/// </summary>
	public class ValueTypeListWrapper<T> : ListWrapper<T>
	{
		public ValueTypeListWrapper(IList p_List)
			: base(p_List)
		{
		}

		protected override T ConvertValue(object p_Value)
		{
			// An unboxing cast: the boxed object must be exactly T. For example, a boxed int read
			// as long throws InvalidCastException.
			return (T)p_Value;
		}
	}
}
