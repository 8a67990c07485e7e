namespace Aldevel.AbstractLayer.RepositoryItem
{
    /// <summary>
    /// Defines a class that helps the <see cref="AldevelIndexableItem"/> in a specific way, such as get
    /// the name of the owner of a security item.
    /// </summary>
    public interface IAldevelIndexableItemHelper
    {
        /// <summary>
        /// Return the name of the owner of a <see cref="AldevelIndexableItem"/>.
        /// </summary>
        /// <param name="p_AldevelIndexableItem">The <see cref="AldevelIndexableItem"/> for which to get the owner name.</param>
        /// <returns>The name of the owner if it was found, otherwise <see cref="String.Empty"/>.</returns>
        string GetOwnerName(AldevelIndexableItem p_AldevelIndexableItem);
    }
}
