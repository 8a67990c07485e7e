/*
 * Describes one deletion request: the document's id, an ordering number sent with it, and a flag
 * for whether its children are included.
 */
namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexables
{
    #region ICloudDeleteDocument interface
    public interface ICloudDeleteDocument
    {
        #region DocumentId property
        string DocumentId { get; set; }
        #endregion

        #region OrderingId property
        long OrderingId { get; set; }
        #endregion

        #region DeleteChildren property
        bool DeleteChildren { get; set; }
        #endregion
    }
    #endregion
}
