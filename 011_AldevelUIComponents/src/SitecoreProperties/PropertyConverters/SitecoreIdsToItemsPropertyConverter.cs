using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.UI.Components.Dependencies;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    /// <summary>
    /// Converts a list of Sitecore Ids, separated by a comma or a vertical bar. The characters ',' and '|' are interchangeable, they are both treated as separators.
    /// The converter will return a list of Items. Any property value that does not resolve to an item will be ignored.
    /// </summary>
    public class SitecoreIdsToItemsPropertyConverter : ISitecorePropertyConverter
    {
        private readonly IDatabaseWrapper m_DatabaseWrapper;

        public SitecoreIdsToItemsPropertyConverter()
            : this(StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>())
        {
        }

        public SitecoreIdsToItemsPropertyConverter(IDatabaseWrapper p_DatabaseWrapper)
        {
            Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);

            m_DatabaseWrapper = p_DatabaseWrapper;
        }

        public object Convert(string p_Property)
        {
            IEnumerable<IItem> items = new IItem[] { };
            if (!string.IsNullOrEmpty(p_Property))
            {
                // For example "a,|b" gives two ids; ids that resolve to no item are dropped.
                items = p_Property.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(itemId => !string.IsNullOrEmpty(itemId))
                    .Select(itemId => m_DatabaseWrapper.GetItem(itemId))
                    .Where(item => item != null);
            }
            // The query is lazy, so items are looked up each time the result is enumerated, not
            // here.
            return items;
        }
    }
}
