/*
 * Lists the three Sitecore special fields that analytics documents carry (data source, latest
 * version and unique id), with their field types. These are the fields
 * AnalyticsDocumentBuilder.AddSpecialFields adds.
 */
using Aldevel.AbstractLayer.FieldManagement;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Analytics.Fields
{
    public class AnalyticsSitecoreSpecialFieldsFetcher : IFieldFetcher
    {
        #region Attributes - Private Members

        private IEnumerable<FieldInformation> m_FieldsCache;

        #endregion

        #region IFieldFetcher Implementation

        public IEnumerable<FieldInformation> ListFieldInformation()
        {
            // The list is built on the first call and cached in m_FieldsCache, so later calls
            // return the same instance.
            return
                m_FieldsCache = m_FieldsCache ?? new List<FieldInformation>
                {
                    new FieldInformation(SitecoreSpecialFields.DataSource.OriginalFieldName, SitecoreSpecialFields.DataSource.FieldType),
                    new FieldInformation(SitecoreSpecialFields.LatestVersion.OriginalFieldName, SitecoreSpecialFields.LatestVersion.FieldType),
                    new FieldInformation(SitecoreSpecialFields.UniqueID.OriginalFieldName, SitecoreSpecialFields.UniqueID.FieldType)
                };
        }

        #endregion
    }
}
