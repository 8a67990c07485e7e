namespace Aldevel.AbstractLayer.FieldManagement
{
    using Aldevel.Framework.Items;
    using System.Collections.Generic;

    /// <summary>
    /// Defined a class used to fetch the <see cref="IItem"/> that exists in the index as a Facet item.
    /// </summary>
    public interface IFacetItemsFetcher
    {
        /// <summary>
        /// Fetch all Facet item in the index.
        /// </summary>
        /// <returns>All items with an IDS referencing them in the index.</returns>
        IEnumerable<IItem> FetchFacetItems();
    }
}
