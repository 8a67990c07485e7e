/*
 * Snapshots a Sitecore field's ID, name and value at construction, keeping the field itself in
 * SitecoreField for anything not copied. Value does not follow later edits to the field.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Data.Fields;

namespace Aldevel.Framework.Items
{
	public class ItemFieldWrapper : IItemField
	{
		public Field SitecoreField
		{
			get;
			private set;
		}

		public ID Id
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public string Value
		{
			get;
			private set;
		}

		public ItemFieldWrapper(Field p_Field)
		{
			Precondition.NotNull(p_Field, () => () => p_Field);
			this.SitecoreField = p_Field;
			this.Id = p_Field.ID;
			this.Name = p_Field.Name;
			this.Value = p_Field.Value;
		}
	}
}
