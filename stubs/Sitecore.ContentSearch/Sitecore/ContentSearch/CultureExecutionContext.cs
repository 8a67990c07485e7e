// Stand-in for the host's Sitecore.ContentSearch.CultureExecutionContext: the culture an index operation or query runs in.
using System.Globalization;
using Sitecore.ContentSearch.Linq.Common;

namespace Sitecore.ContentSearch
{
    public class CultureExecutionContext : IExecutionContext
    {
        public CultureExecutionContext(CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
