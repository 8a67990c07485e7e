/*
 * Builds empty indexable batches, handing out a new CloudIndexableBatch on every call to
 * CreateBatch.
 */
using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
    public class CloudIndexableBatchFactory : ICloudIndexableBatchFactory
    {
        public ICloudIndexableBatch CreateBatch()
        {
            return new CloudIndexableBatch();
        }
    }
}
