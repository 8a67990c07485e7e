// Stand-in for the host's Sitecore.ContentSearch.IIndexFieldStorageValueFormatter: converts field values to and from what the index stores.
using System;

namespace Sitecore.ContentSearch
{
    public interface IIndexFieldStorageValueFormatter : Sitecore.ContentSearch.Linq.Parsing.IIndexValueFormatter
    {
        object FormatValueForIndexStorage(object value, string fieldName);

        object ReadFromIndexStorage(object indexValue, string fieldName, Type destinationType);
    }
}
