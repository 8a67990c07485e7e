/*
 * Returns source-specific field configurations exactly as the injected field map supplies them,
 * with no filtering, caching or null handling added here.
 */
using System.Collections.Generic;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;

namespace Aldevel.UI.Core.Helpers
{
    public class SourceSpecificFieldsFetcher : ISourceSpecificFieldsFetcher
    {
        private readonly IAldevelFieldMap m_AldevelFieldMap;

        public SourceSpecificFieldsFetcher(IAldevelFieldMap p_AldevelFieldMap)
        {
            m_AldevelFieldMap = p_AldevelFieldMap;
        }

        public IEnumerable<SourceSpecificFieldConfiguration> GetSourceSpecificFields()
        {
            return m_AldevelFieldMap.GetSourceSpecificFieldConfigurations();
        }
    }
}
