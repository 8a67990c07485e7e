// Stand-in for the host's Sitecore.ContentSearch.DocumentTypeMapInfo: how a result type maps to index documents.
using System;

namespace Sitecore.ContentSearch
{
    public class DocumentTypeMapInfo
    {
        public DocumentTypeMapInfo(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
