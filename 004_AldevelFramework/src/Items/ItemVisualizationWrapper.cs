/*
 * Wraps an item's visualization. The layout is given lazily as an ItemLayoutWrapper, and the
 * renderings for the current context device as RenderingReferenceWrapper objects.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Sitecore;

namespace Aldevel.Framework.Items
{
    using Sitecore.Data.Items;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ItemVisualizationWrapper : IItemVisualization
    {
        private readonly Lazy<IItemLayout> m_Layout;
        private readonly ItemVisualization m_Visualization;

        public IItemLayout Layout
        {
            get
            {
                return m_Layout.Value;
            }
        }

        public ItemVisualizationWrapper(ItemVisualization p_Visualization)
        {
            Precondition.NotNull(p_Visualization, () => () => p_Visualization);
            m_Visualization = p_Visualization;

            // The layout is read and wrapped only on first access and then cached. An item with no
            // layout gives null.
            m_Layout = new Lazy<IItemLayout>(() => m_Visualization.Layout == null ? null : new ItemLayoutWrapper(m_Visualization.Layout));
        }

        public IEnumerable<IRenderingReference> GetRenderings()
        {
            IEnumerable<IRenderingReference> references = Enumerable.Empty<IRenderingReference>();
            // With no context device the result is an empty sequence, and the visualization is not
            // queried. Otherwise the wrapping Select is deferred until enumeration.
            if (Context.Device != null)
            {
                references = m_Visualization.GetRenderings(Context.Device, false)
                    .Select(rendering => new RenderingReferenceWrapper(rendering));
            }

            return references;
        }
    }
}
