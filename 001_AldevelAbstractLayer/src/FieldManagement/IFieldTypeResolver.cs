namespace Aldevel.AbstractLayer.FieldManagement
{
    using Aldevel.Framework.Databases;
    using Aldevel.Framework.Templates;

    /// <summary>
    /// Defines methods that resolve field type for indexation.
    /// </summary>
    public interface IFieldTypeResolver
    {
        /// <summary>
        /// Indicates if a string representation of a field type is a date type.
        /// </summary>
        /// <param name="p_FieldType">The string representation of a field type.</param>
        /// <returns>True if the field type is a date type, false otherwise.</returns>
        bool IsDateType(string p_FieldType);

        /// <summary>
        /// Indicates if a string representation of a field type is a numerical type.
        /// </summary>
        /// <param name="p_FieldType">The string representation of a field type.</param>
        /// <returns>True if the field type is a numerical type, false otherwise.</returns>
        bool IsNumericalType(string p_FieldType);

        /// <summary>
        /// Resolves the field type with its name and update the Field Information.
        /// </summary>
        /// <param name="p_Database">The database to use for querying the field type.</param>
        /// <param name="p_TemplateManager">The template manager to use for querying the field.</param>
        /// <param name="p_FieldName">The name of the field.</param>
        /// <returns>The string representation of the field type.</returns>
        string FindFieldTypeByName(IDatabaseWrapper p_Database, ITemplateManager p_TemplateManager, string p_FieldName);
    }
}
