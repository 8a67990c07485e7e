using System.Collections.Generic;
using Aldevel.Framework.Configuration;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Fetches source specific fields names and configuration from the source specific fields configuration item
    /// </summary>
    public interface ISourceSpecificFieldsFetcher
    {
        /// <summary>
        /// Gets the source specific field configurations.
        /// </summary>
        /// <returns>The source specific field configurations.</returns>
        IEnumerable<SourceSpecificFieldConfiguration> GetSourceSpecificFields();
    }
}
