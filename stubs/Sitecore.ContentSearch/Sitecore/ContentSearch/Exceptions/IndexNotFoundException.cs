// Stand-in for the host's index-not-found exception, which the plug-in recognises by its type name.
using System;

namespace Sitecore.ContentSearch.Exceptions
{
    public class IndexNotFoundException : ArgumentException
    {
        public IndexNotFoundException(string message) : base(message)
        {
        }
    }
}
