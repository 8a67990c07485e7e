namespace Aldevel.AbstractLayer.FieldManagement
{
    using Aldevel.Framework.Fields.Config;

    /// <summary>
    /// Information concerning a computed field in order to be able to reproduce this field.
    /// </summary>
    public interface IComputedFieldInformation
    {
        /// <summary>
        /// Gets the type of the field (<see cref="FieldType.Source"/> for these information).
        /// </summary>
        FieldType FieldType { get; }

        /// <summary>
        /// Gets the class of the computation of the field (as a string). That is, the class implementing the field (actual computed field).
        /// </summary>
        string ImplementationType { get; }

        /// <summary>
        /// Gets a boolean indicating if the <see cref="OriginalFieldType"/> of the field is a string type (otherwise not).
        /// </summary>
        bool IsStringType { get; }

        /// <summary>
        /// Gets the name of the source from which this computed field is computed.
        /// </summary>
        string OriginalFieldName { get; }

        /// <summary>
        /// Gets the type of the source from which this computed field is computed (as a string representation).
        /// </summary>
        string OriginalFieldType { get; }

        /// <summary>
        /// Gets or sets the translated name of the computed field. That is the name that this computed field will have in the index once it will be pushed.
        /// </summary>
        string TranslatedFieldName { get; set; }
    }
}
