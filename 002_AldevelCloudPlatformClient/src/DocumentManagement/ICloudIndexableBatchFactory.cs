using Aldevel.CloudPlatformClientBase.CloudObjects.Indexables;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Builds an empty batch for indexable documents. Each call is expected to give a new batch, so
  /// that concurrent senders never share one.
  /// </summary>
  public interface ICloudIndexableBatchFactory
  {
    /// <summary>
    /// Creates the ICloudIndexableBatch
    /// </summary>
    /// <returns>The ICloudIndexableBatch</returns>
    ICloudIndexableBatch CreateBatch();
  }
}
