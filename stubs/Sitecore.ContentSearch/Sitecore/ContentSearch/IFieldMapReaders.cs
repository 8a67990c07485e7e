// Stand-in for the host's Sitecore.ContentSearch.IFieldMapReaders: looks up field configurations by .NET type, field name or field type name.
using System;

namespace Sitecore.ContentSearch
{
    public interface IFieldMapReaders
    {
        AbstractSearchFieldConfiguration GetFieldConfiguration(Type returnType);

        AbstractSearchFieldConfiguration GetFieldConfiguration(string fieldName);

        AbstractSearchFieldConfiguration GetFieldConfigurationByFieldTypeName(string fieldTypeName);
    }
}
