namespace Aldevel.AbstractLayer.FieldManagement
{
    using System.Collections.Generic;
    
    /// <summary>
    /// Interface that specifies that a given <see cref="IFieldFetcher"/>, upon calling ListFieldInformation, will return not simply string representations of the key fields and field types, but also the class (as a string) of IComputedIndexField that correspond to the computed fields that will be pushed. This along with the half the returned information from <see cref="ListFieldInformation"/> (the ones corresponding to the source pushed fields names and types) can be used to query a synonymous <see cref="IComputedFieldMap"/> and to retrieve the corresponding computations for each pushed field.
    /// </summary>
    public interface IComputedFieldFetcher : IFieldFetcher
    {
        /// <summary>
        /// List computed field information according to the configuration concerning the index. Note that this method will always refresh the field set, including the computed fields.
        /// </summary>
        /// <returns>The information concerning the computed fields.</returns>
        IEnumerable<IComputedFieldInformation> ListComputedFieldInformation();
    }
}
