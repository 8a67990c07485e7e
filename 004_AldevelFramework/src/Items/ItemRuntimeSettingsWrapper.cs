/*
 * Snapshots a Sitecore item's runtime settings and wraps its owner and template databases in
 * DatabaseWrapper objects.
 */
using Aldevel.Framework.Databases;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
	public class ItemRuntimeSettingsWrapper : IItemRuntimeSettings
	{
		public bool BrowseOnly
		{
			get;
			private set;
		}

		public bool ForceModified
		{
			get;
			private set;
		}

		public bool Invalid
		{
			get;
			private set;
		}

		public bool IsExternal
		{
			get;
			private set;
		}

		public bool IsVirtual
		{
			get;
			private set;
		}

		public IDatabaseWrapper OwnerDatabase
		{
			get;
			private set;
		}

		public IDatabaseWrapper TemplateDatabase
		{
			get;
			private set;
		}

		public bool Temporary
		{
			get;
			private set;
		}

		public ItemRuntimeSettingsWrapper(ItemRuntimeSettings p_RuntimeSettings)
		{
			// A null source leaves every flag false and both database properties null. Otherwise
			// both database wrappers are always created, whatever the source database values are.
			if (p_RuntimeSettings != null)
			{
				this.BrowseOnly = p_RuntimeSettings.BrowseOnly;
				this.ForceModified = p_RuntimeSettings.ForceModified;
				this.Invalid = p_RuntimeSettings.Invalid;
				this.IsExternal = p_RuntimeSettings.IsExternal;
				this.IsVirtual = p_RuntimeSettings.IsVirtual;
				// Built once here, so every read of OwnerDatabase returns the same wrapper
				// instance.
				this.OwnerDatabase = new DatabaseWrapper(p_RuntimeSettings.OwnerDatabase);
				this.TemplateDatabase = new DatabaseWrapper(p_RuntimeSettings.TemplateDatabase);
				this.Temporary = p_RuntimeSettings.Temporary;
			}
		}
	}
}
