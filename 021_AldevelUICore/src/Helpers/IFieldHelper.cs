using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Converts between Sitecore and Aldevel field names and classifies field types.
    /// </summary>
    public interface IFieldHelper
    {
        /// <summary>
        /// Finds the type of Aldevel field corresponding to the Sitecore field specified by name
        ///  If the field is not found, the method returns FieldTypeNames.STRING.
        /// </summary>
        /// <param name="p_Database">The Sitecore database.</param>
        /// <param name="p_FieldName">The Sitecore field name.</param>
        /// <returns>The type of Aldevel field corresponding to the Sitecore field</returns>
        string FindFieldTypeByName(IDatabaseWrapper p_Database, string p_FieldName);

        /// <summary>
        /// Returns all editable fields
        /// </summary>
        /// <param name="p_Fields">The fields.</param>
        /// <param name="p_FieldNamesToInclude">The field names to include.</param>
        /// <returns>All editable fields</returns>
        IEnumerable<ITemplateFieldItem> GetEditableFields(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_FieldNamesToInclude);

        /// <summary>
        /// Gets the effective field fetcher that aggregates results from all the field fetchers.
        /// </summary>
        /// <param name="p_DatabaseName">The database name used to find the field name.</param>
        /// <param name="p_IncludeExternalFields">if set to <c>true</c> it returns external field fetcher.</param>
        /// <returns>the effective field fetcher</returns>
        IFieldFetcher GetEffectiveFieldFetcher(string p_DatabaseName, bool p_IncludeExternalFields);

        /// <summary>
        /// Returns the only fields objects that correspond to given names
        /// </summary>
        /// <param name="p_Fields">The fields.</param>
        /// <param name="p_Names">The names.</param>
        /// <returns>IEnumerable&lt;ITemplateFieldItem&gt;.</returns>
        IEnumerable<ITemplateFieldItem> GetTemplateFieldsByNames(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Names);

        /// <summary>
        /// Returns the only editable fields objects that correspond to given sections
        /// </summary>
        /// <param name="p_Fields">The fields.</param>
        /// <param name="p_Sections">The style sections.</param>
        /// <returns>All editable fields</returns>
        IEnumerable<ITemplateFieldItem> GetTemplateFieldsBySections(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Sections);

        /// <summary>
        /// Determines whether the provided string is a Sitecore field type which represents a date.
        /// </summary>
        /// <param name="p_FieldType">Type of the field.</param>
        /// <returns>
        ///   <c>true</c> if the specified sample value is a date; otherwise, <c>false</c>.
        /// </returns>
        bool IsFieldDateType(string p_FieldType);

        /// <summary>
        /// Determines whether the indexable specified by field name is source specific field or not.
        /// </summary>
        /// <param name="p_Indexable">The indexable.</param>
        /// <param name="p_FieldName">Name of the source field.</param>
        /// <returns>
        ///   <c>true</c> if it's source specific field; otherwise, <c>false</c>.
        /// </returns>
        bool IsSourceSpecificField(IIndexable p_Indexable, string p_FieldName);

        /// <summary>
        /// Determines whether the provided string is a Sitecore field type which represents a number (int or float)
        /// </summary>
        /// <param name="p_FieldType">Type of the field.</param>
        /// <returns>
        ///   <c>true</c> if the provided string is a Sitecore field type which represents a number (int or float); otherwise, <c>false</c>.
        /// </returns>
        bool IsFieldNumericalType(string p_FieldType);

        /// <summary>
        /// Returns the Aldevel field name from a sitecore field name
        /// </summary>
        /// <param name="p_Indexable">The index.</param>
        /// <param name="p_SitecoreField">The sitecore field.</param>
        /// <returns>Returns the corresponding Aldevel field name.</returns>
        string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField);

        /// <summary>
        /// Returns the Aldevel field name from a sitecore field name
        /// </summary>
        /// <param name="p_Indexable">The index.</param>
        /// <param name="p_SitecoreField">The sitecore field.</param>
        /// <param name="p_UsePrefix">indicates whether to add the prefix as defined in Aldevel settings or not</param>
        /// <returns>Returns the corresponding Aldevel field name.</returns>
        string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField, bool p_UsePrefix);

        /// <summary>
        /// Returns the Sitecore field name from a Aldevel field name
        /// </summary>
        /// <param name="p_Indexable">The index.</param>
        /// <param name="p_AldevelField">The Aldevel field.</param>
        /// <returns>Returns the corresponding native field.</returns>
        string ToSitecoreFieldName(IIndexable p_Indexable, string p_AldevelField);
    }
}
