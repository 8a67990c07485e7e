using System.Collections.Generic;
using Aldevel.Framework.Configuration;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Fetches external fields names and configuration from the external fields configuration item
    /// </summary>
    public interface IExternalFieldsFetcher
    {
        /// <summary>
        /// Gets the external field configurations.
        /// </summary>
        /// <returns>The external field configurations.</returns>
        IEnumerable<ExternalFieldConfiguration> GetExternalFields();

        /// <summary>
        /// Returns a list containing external field configurations that do not translate to other fields.
        /// </summary>
        /// <returns>A list containing external field configurations that do not translate to other fields.</returns>
        IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFieldConfigurations();
    }
}
