/*
 * Indexes FieldInformation by OriginalFieldName; adding a second item with the same name throws.
 */
using System.Collections.ObjectModel;

namespace Aldevel.AbstractLayer.FieldManagement
{
	public class FieldInformationCollection : KeyedCollection<string, FieldInformation>
	{
		protected override string GetKeyForItem(FieldInformation p_Item)
		{
            return p_Item.OriginalFieldName;
		}
	}
}
