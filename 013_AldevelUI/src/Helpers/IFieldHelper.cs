/*
 * Obsolete field helper contract. It looks up a field's type by name in a database and translates
 * field names in both directions between Sitecore and Aldevel for a given indexable. It also picks
 * a field fetcher for a database name and narrows template field lists by names, sections or
 * editability. Finally, it classifies field type strings as date or numerical.
 */
using System;
using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IFieldHelper
  {
    string FindFieldTypeByName(IDatabaseWrapper p_Database, string p_FieldName);

    [Obsolete("Use \"IsSourceSpecificField(IIndexable, string)\" instead.")]
    bool IsFieldExternal(IIndexable p_Indexable, string p_FieldName);

    bool IsSourceSpecificField(IIndexable p_Indexable, string p_FieldName);

    string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField);

    /// <summary>
    /// The boolean lets the caller decide prefix use explicitly; the two-argument overload leaves
    /// that choice to the implementation.
    /// </summary>
    string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField, bool p_UsePrefix);

    /// <summary>
    /// The reverse of ToAldevelFieldName for the same indexable.
    /// </summary>
    string ToSitecoreFieldName(IIndexable p_Indexable, string p_AldevelField);

    IFieldFetcher GetEffectiveFieldFetcher(string p_DatabaseName, bool p_IncludeExternalFields);

    IEnumerable<ITemplateFieldItem> GetTemplateFieldsByNames(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Names);

    IEnumerable<ITemplateFieldItem> GetTemplateFieldsBySections(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Sections);
    
    IEnumerable<ITemplateFieldItem> GetEditableFields(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_FieldNamesToInclude);

    /// <summary>
    /// Both type checks take a field type string, the kind FindFieldTypeByName returns, not a field
    /// name.
    /// </summary>
    bool IsFieldDateType(string p_FieldType);

    bool IsFieldNumericalType(string p_FieldType);
  }
}
