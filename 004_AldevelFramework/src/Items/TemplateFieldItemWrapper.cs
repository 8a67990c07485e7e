/*
 * Exposes a template field's identity, labels, sort order and section by reading the wrapped field
 * on each access.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
	public class TemplateFieldItemWrapper : ITemplateFieldItem
	{
		private readonly TemplateFieldItem m_TemplateFieldItem;

		public ID ID
		{
			get
			{
				return this.m_TemplateFieldItem.ID;
			}
		}

		public string DisplayName
		{
			get
			{
				return this.m_TemplateFieldItem.DisplayName;
			}
		}

		public string Name
		{
			get
			{
				return this.m_TemplateFieldItem.Name;
			}
		}

		public ITemplateSectionItem Section
		{
			get
			{
				// Creates a new section wrapper on every read; a field without a section fails
				// that wrapper's NotNull precondition.
				return new TemplateSectionItemWrapper(this.m_TemplateFieldItem.Section);
			}
		}

		public int SortOrder
		{
			get
			{
				// Sitecore's Sortorder is exposed under the name SortOrder.
				return this.m_TemplateFieldItem.Sortorder;
			}
		}

		public TemplateFieldItemWrapper(TemplateFieldItem p_TemplateFieldItem)
		{
			Precondition.NotNull(p_TemplateFieldItem, () => () => p_TemplateFieldItem);
			this.m_TemplateFieldItem = p_TemplateFieldItem;
		}
	}
}
