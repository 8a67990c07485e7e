// Stand-in for the host's Sitecore.Handle: identifies a started operation, such as a publish.
using System;

namespace Sitecore
{
    public class Handle
    {
        public Guid Id { get; } = Guid.NewGuid();

        public override string ToString() => Id.ToString();
    }
}
