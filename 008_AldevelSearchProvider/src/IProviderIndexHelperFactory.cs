/*
 * Declares the factory an index uses for its helpers: the communication object built from the
 * index configuration, field handling, database properties, URL utilities and databases; the index
 * names builder; the provider schema over the given databases; and the database names associated
 * with a set of crawlers.
 */
using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Fields;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  public interface IProviderIndexHelperFactory
  {
    IIndexCommunication CreateIndexCommunication(AldevelIndexConfiguration p_IndexConfiguration, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, IIndexDatabaseProperties p_IndexDatabaseProperties, IUrlUtilities p_UrlUtilities, IEnumerable<IDatabaseWrapper> p_IndexDatabases);
    IIndexNamesBuilder CreateIndexNamesBuilder(string p_IndexName, IUrlUtilities p_UrlUtilities);
    IProviderIndexSchema CreateProviderIndexSchema(IEnumerable<string> p_Databases, AldevelIndexConfiguration p_Configuration);
    IEnumerable<string> GetAssociatedDatabaseNames(IEnumerable<IProviderCrawler> p_Crawlers);
  }
}
