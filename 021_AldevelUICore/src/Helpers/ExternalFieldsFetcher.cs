/*
 * Hands out external field configurations by passing each request straight to the injected field
 * map. Both methods return whatever sequence the map produces, so any filtering, translation
 * handling or null results come from the map and not from this class.
 */
using System.Collections.Generic;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;

namespace Aldevel.UI.Core.Helpers
{
    public class ExternalFieldsFetcher : IExternalFieldsFetcher
    {
        private readonly IAldevelFieldMap m_AldevelFieldMap;

        public ExternalFieldsFetcher(IAldevelFieldMap p_AldevelFieldMap)
        {
            m_AldevelFieldMap = p_AldevelFieldMap;
        }

        public IEnumerable<ExternalFieldConfiguration> GetExternalFields()
        {
            return m_AldevelFieldMap.GetExternalFieldConfigurations();
        }

        public IEnumerable<ExternalFieldConfiguration> GetNonTranslatedExternalFieldConfigurations()
        {
            return m_AldevelFieldMap.GetNonTranslatedExternalFieldConfigurations();
        }
    }
}
