namespace Aldevel.AbstractLayer.FieldManagement
{
    /// <summary>
    /// Interface that defines methods of a FieldsHandlerUtility that make use of a cache such that the information retrieved by this object does not change if we call it multiple times. Invalidate the cache in order to recompute the cached items. Useful for performance when the computation of the fields can take time.
    /// </summary>
    /// <remarks>
    /// <para><b>Attention:</b> After invalidating the cache, the information retreived by the fields handler util might change after each call. Only call <see cref="Invalidate"/> when you really need to.</para>
    /// </remarks>
    public interface ICachedFieldsHandlerUtility : IFieldsHandlerUtility
    {
        /// <summary>
        /// Invalidates the cache. Useful to force fields information recomputation in order to be up-to-date.
        /// </summary>
        void Invalidate();
    }
}
