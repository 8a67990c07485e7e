/*
 * A content editor section with a name, an ID and its fields.
 */
namespace Aldevel.Framework.Fields.ContentEditor
{
    public interface ISection
    {
        string Name { get; }
        string Id { get; }
        IFields Fields { get; }
    }
}
