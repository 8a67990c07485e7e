/*
 * Obsolete gateway to Sitecore context objects. It gets the database and resolves a search index
 * by default, by indexable, by name, or as the first index for a database. For a given index it
 * supplies the field map, field name translator and index names builder. It also lists the page's
 * renderings.
 */
using System;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Renderings;
using Sitecore.ContentSearch;
using System.Collections.Generic;

namespace Aldevel.UI.Helpers
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISitecoreHelper
  {
    IAldevelFieldMap GetAldevelFieldMap(ISearchIndex p_Index);

    IDatabaseWrapper GetDatabase();

    ISearchIndex GetSearchIndex();

    ISearchIndex GetSearchIndex(IIndexable p_Indexable);

    ISearchIndex GetSearchIndex(string p_IndexName);

    ISearchIndex GetFirstIndexForDatabase(string p_DatabaseName);

    IFieldNameTranslator GetFieldNameTranslator(ISearchIndex p_Index);

    IIndexNamesBuilder GetIndexNamesBuilder(ISearchIndex p_Index);

    IEnumerable<IRenderingReference> GetPageRenderings();
  }
}
