/*
 * Gives read and write access to a rendering's datasource, parameters and placeholder by
 * forwarding to the wrapped Sitecore rendering definition, so edits change that object itself.
 */
using Aldevel.Framework.CNL;
using Sitecore.Layouts;

namespace Aldevel.Framework.Items
{
	public class RenderingDefinitionWrapper : IRenderingDefinition
	{
		private readonly RenderingDefinition m_RenderingDefinition;

		public string Datasource
		{
			get
			{
				return this.m_RenderingDefinition.Datasource;
			}
			set
			{
				this.m_RenderingDefinition.Datasource = value;
			}
		}

		public string Parameters
		{
			get
			{
				return this.m_RenderingDefinition.Parameters;
			}
			set
			{
				this.m_RenderingDefinition.Parameters = value;
			}
		}

		public string Placeholder
		{
			get
			{
				return this.m_RenderingDefinition.Placeholder;
			}
			set
			{
				this.m_RenderingDefinition.Placeholder = value;
			}
		}

		public string ItemID
		{
			get;
			private set;
		}

		public RenderingDefinitionWrapper(RenderingDefinition p_RenderingDefinition)
		{
			Precondition.NotNull(p_RenderingDefinition, () => () => p_RenderingDefinition);
			// ItemID is copied once and is read-only, unlike the three forwarded properties, so a
			// later change on the source does not show here.
			this.ItemID = p_RenderingDefinition.ItemID;
			this.m_RenderingDefinition = p_RenderingDefinition;
		}
	}
}
