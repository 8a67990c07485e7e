namespace Aldevel.AbstractLayer.FieldManagement
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines a method that lists <see cref="FieldInformation"/> objects.
    /// </summary>
    public interface IFieldFetcher
    {
        /// <summary>
        /// List <see cref="FieldInformation"/> objects according to what is defined in the index configuration.
        /// </summary>
        /// <returns>A collection of <see cref="FieldInformation"/> objects.</returns>
        IEnumerable<FieldInformation> ListFieldInformation();
    }
}
