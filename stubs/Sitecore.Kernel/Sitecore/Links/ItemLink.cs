// Stand-in for the host's Sitecore.Links.ItemLink: a field of one item that refers to another item.
using Sitecore.Data;

namespace Sitecore.Links
{
    public class ItemLink
    {
        public ItemLink(string sourceDatabaseName, ID sourceItemId, ID sourceFieldId, string targetDatabaseName, ID targetItemId, string targetPath)
        {
            SourceDatabaseName = sourceDatabaseName;
            SourceItemID = sourceItemId;
            SourceFieldID = sourceFieldId;
            TargetDatabaseName = targetDatabaseName;
            TargetItemID = targetItemId;
            TargetPath = targetPath;
        }

        public string SourceDatabaseName { get; }

        public ID SourceItemID { get; }

        public ID SourceFieldID { get; }

        public string TargetDatabaseName { get; }

        public ID TargetItemID { get; }

        public string TargetPath { get; }
    }
}
