/*
 * Turns a raw item id into an array of that item's children, looked up through a database wrapper.
 * An empty id, an unresolved item or an item without children gives an empty array rather than
 * null.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.UI.Components.Dependencies;
using System.Linq;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
    /// <summary>
    /// Provides the children of a specified parent item id.
    /// </summary>
    public class GetChildrenForItemIdPropertyConverter : ISitecorePropertyConverter
    {
        private readonly IDatabaseWrapper m_DatabaseWrapper;

        /// <summary>
        /// The parameterless constructor gets the wrapper from the static service fetcher, so
        /// reflection can create the converter without arguments.
        /// </summary>
        public GetChildrenForItemIdPropertyConverter()
            : this(StaticComponentsServiceFetcher.GetService<IDatabaseWrapper>())
        {
        }

        public GetChildrenForItemIdPropertyConverter(IDatabaseWrapper p_DatabaseWrapper)
        {
            Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);

            m_DatabaseWrapper = p_DatabaseWrapper;
        }

        public object Convert(string p_Property)
        {
            var children = new Framework.Items.IItem[] { };
            if (!string.IsNullOrEmpty(p_Property))
            {
                var item = m_DatabaseWrapper.GetItem(p_Property);
                // HasChildren is checked before GetChildren, so a leaf item keeps the empty array.
                if (item != null && item.HasChildren)
                {
                    children = item.GetChildren(Sitecore.Collections.ChildListOptions.None).ToArray();
                }
            }

            return children;
        }
    }
}
