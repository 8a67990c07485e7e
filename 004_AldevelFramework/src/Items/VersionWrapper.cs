/*
 * Copies the name and number of a Sitecore version into plain properties at construction and keeps
 * no reference to the source.
 */
namespace Aldevel.Framework.Items
{
    using Sitecore.Data;

    public class VersionWrapper : IVersion
    {
        public string Name { get; private set; }

        public int Number { get; private set; }

        public VersionWrapper(Version p_Version)
        {
            Name = p_Version.ToString();
            Number = p_Version.Number;
        }
    }
}
