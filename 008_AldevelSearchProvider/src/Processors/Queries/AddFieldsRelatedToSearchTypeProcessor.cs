using Aldevel.Framework;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.Queries
{
  /// <summary>
  /// Processor to add fields related to the search type
  /// to any document being queried for.
  /// </summary>
  public class AddFieldsRelatedToSearchTypeProcessor : IProcessor<AldevelQueryFieldPipelineArgs>
  {
    #region Methods

    /// <summary>
    /// Adds fields defined by linked search type model to the returned query fields.
    /// </summary>
    /// <param name="p_Args">Event arguments containing the search type and field names to add to the restricted query.</param>
    public void Process(AldevelQueryFieldPipelineArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));
      CNL.Precondition.NotNull(p_Args, () => p_Args);

      // Collecting into a set first removes names repeated across processors or search types
      // before they are written back.
      HashSet<string> fieldNames = new HashSet<string>(p_Args.FieldNames);

      foreach (var searchType in p_Args.SearchTypes)
      {
        GetFieldNamesForSearchType(searchType).ForEach(fieldName =>
        {
          fieldNames.Add(fieldName);
        });
      }

      p_Args.FieldNames.Clear();
      // The list is rebuilt from the set, so the original ordering of field names is not
      // preserved.
      fieldNames.ForEach(p_Args.FieldNames.Add);
      s_Logger.TraceExiting(nameof(Process));
    }

    private IEnumerable<string> GetFieldNamesForSearchType(Type p_SearchType)
    {
      List<string> fieldNames = new List<string>();
      var searchType = p_SearchType;

      // For a generic type the first type argument is inspected instead, e.g. a wrapper of
      // SearchResultItem yields SearchResultItem's properties.
      if (searchType.GetGenericArguments().Any())
      {
        searchType = searchType.GetGenericArguments().First();
      }

      foreach (var property in searchType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
      {
        object[] attributes = property.GetCustomAttributes(true);
        bool fieldAttributeFound = false;

        foreach (object attribute in attributes)
        {
          var indexFieldAttribute = attribute as IndexFieldAttribute;
          if (indexFieldAttribute != null)
          {
            fieldAttributeFound = true;
            // A property with several index field attributes contributes every one of their names.
            fieldNames.Add(indexFieldAttribute.IndexFieldName);
          }
        }

        if (!fieldAttributeFound)
        {
          // Without an index field attribute the property name itself is used as the field name.
          fieldNames.Add(property.Name);
        }
      }

      return fieldNames;
    }
    #endregion

    #region Attributes

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
