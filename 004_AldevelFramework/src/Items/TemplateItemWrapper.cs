/*
 * Wraps a Sitecore template with its fields and its direct base templates.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Data.Items;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.Framework.Items
{
	public class TemplateItemWrapper : ITemplateItem
	{
		private readonly TemplateItem m_TemplateItem;

		public IEnumerable<ITemplateItem> BaseTemplates
		{
			get;
			private set;
		}

		public ID ID
		{
			get
			{
				return this.m_TemplateItem.ID;
			}
		}

		public IEnumerable<ITemplateFieldItem> Fields
		{
			get
			{
				// Deferred query over the template's fields, producing new wrappers on each
				// enumeration.
				return from field in this.m_TemplateItem.Fields
					   select new TemplateFieldItemWrapper(field);
			}
		}

		public string Name
		{
			get
			{
				return this.m_TemplateItem.Name;
			}
		}

		public TemplateItem SitecoreTemplateItem
		{
			get
			{
				return this.m_TemplateItem;
			}
		}

		public TemplateItemWrapper(TemplateItem p_TemplateItem) : this(p_TemplateItem, true)
		{
		}

		/// <summary>
		/// Base templates are built only one level deep: nested wrappers are made with false and
		/// keep BaseTemplates null. For A inheriting B inheriting C, A's wrapper lists B, but B's
		/// wrapper has null BaseTemplates, so C is not reachable.
		/// </summary>
		private TemplateItemWrapper(TemplateItem p_TemplateItem, bool p_InitializeBaseTemplates)
		{
			Precondition.NotNull(p_TemplateItem, () => () => p_TemplateItem);
			Precondition.NotNull(p_TemplateItem.BaseTemplates, () => () => p_TemplateItem.BaseTemplates);
			this.m_TemplateItem = p_TemplateItem;
			if (p_InitializeBaseTemplates)
			{
				this.BaseTemplates = from baseTemplate in this.m_TemplateItem.BaseTemplates
									 select new TemplateItemWrapper(baseTemplate, false);
			}
		}
	}
}
