/*
 * Exposes a template section's display name and sort order, read from the wrapped section on each
 * access.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data.Items;

namespace Aldevel.Framework.Items
{
	public class TemplateSectionItemWrapper : ITemplateSectionItem
	{
		private readonly TemplateSectionItem m_TemplateSectionItem;

		public string DisplayName
		{
			get
			{
				return this.m_TemplateSectionItem.DisplayName;
			}
		}

		public int SortOrder
		{
			get
			{
				// Maps Sitecore's Sortorder onto SortOrder.
				return this.m_TemplateSectionItem.Sortorder;
			}
		}

		public TemplateSectionItemWrapper(TemplateSectionItem p_TemplateSectionItem)
		{
			Precondition.NotNull(p_TemplateSectionItem, () => () => p_TemplateSectionItem);
			this.m_TemplateSectionItem = p_TemplateSectionItem;
		}
	}
}
