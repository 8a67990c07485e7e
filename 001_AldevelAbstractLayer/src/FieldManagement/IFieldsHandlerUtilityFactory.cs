namespace Aldevel.AbstractLayer.FieldManagement
{
    using Sitecore.ContentSearch;

    /// <summary>
    /// Factory class that creates FieldHandlerUtility objects.
    /// </summary>
    public interface IFieldsHandlerUtilityFactory
    {
        /// <summary>
        /// Create a new instance of IFieldsHandlerUtility using the index configured for external fields.
        /// </summary>
        /// <param name="p_Index">The Sitecore ISearchIndex for which an IFieldsHandlerUtility is created.</param>
        /// <returns>An instance of IFieldsHandlerUtility.</returns>
        IFieldsHandlerUtility CreateFieldsHandlerUtility(ISearchIndex p_Index);

        /// <summary>
        /// Create a new instance of IFieldsHandlerUtility.
        /// </summary>
        /// <param name="p_Index">The Sitecore ISearchIndex for which an IFieldsHandlerUtility is created.</param>
        /// <param name="p_IncludeExternalFields">The value of the flag used to inform the IFieldsHandlerUtility if it will query external fields or not.</param>
        /// <returns>An instance of IFieldsHandlerUtility.</returns>
        IFieldsHandlerUtility CreateFieldsHandlerUtility(ISearchIndex p_Index, bool p_IncludeExternalFields);

        /// <summary>
        /// Gets an instance of the <see cref="ICachedFieldsHandlerUtility"/> for a given <see cref="ISearchIndex"/>.
        /// </summary>
        /// <param name="p_Index">Index for which to get an instance of <see cref="ICachedFieldsHandlerUtility"/>.</param>
        /// <returns>An instance of <see cref="ICachedFieldsHandlerUtility"/> that was created for this index by this factory.</returns>
        ICachedFieldsHandlerUtility GetCachedFieldsHandlerUtility(ISearchIndex p_Index);
    }
}
