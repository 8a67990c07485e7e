// Stand-in for the host's Sitecore.ContentSearch.IndexFieldAttribute: names the index field a property of a result type reads.
using System;

namespace Sitecore.ContentSearch
{
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
  public class IndexFieldAttribute : Attribute
  {
    public IndexFieldAttribute(string indexFieldName)
    {
      IndexFieldName = indexFieldName;
    }

    public string IndexFieldName { get; private set; }
  }
}
