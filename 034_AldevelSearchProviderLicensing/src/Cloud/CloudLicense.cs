/*
 * Flattens a cloud license into one License by copying every top-level pair into the License held
 * under the "properties" field.
 */
using System.Collections.Generic;
using Aldevel.Framework.Serialization;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    public class CloudLicense : AbstractCloudObject
    {
        public const string PROPERTIES_FIELD_NAME = "properties";

        public License Properties
        {
            get { return GetProperty(PROPERTIES_FIELD_NAME, new License()); }
        }

        public License ToAldevelForSitecoreLicense()
        {
            License license = Properties;
            this.ForEach(pair => license.Add(pair.Key, pair.Value));
            // Drops the "properties" entry itself, which the loop above copied in with the other
            // top-level pairs.
            license.Remove(PROPERTIES_FIELD_NAME);
            return license;
        }
    }
}
