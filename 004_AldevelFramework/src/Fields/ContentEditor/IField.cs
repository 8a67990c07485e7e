/*
 * A content editor field exposing name, value and ID strings plus the underlying Sitecore editor
 * Field.
 */
using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.Framework.Fields.ContentEditor
{
    public interface IField
    {
        string Name { get; }
        string Value { get; }
        string Id { get; }

        Field Field { get; }
    }
}
