/*
 * Holds an upload URI and a file id as two string entries in the inherited property store. Each
 * reads as an empty string when absent. Unlike the other objects here, it has only a parameterless
 * constructor, so values are set through the setters.
 */
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  public class FileUploadInfo : AbstractCloudObject
  {
    public const string UPLOAD_URI_PARAMETER_NAME = "uploadUri";
    public const string FILE_ID_PARAMETER_NAME = "fileId";

    public string UploadUri
    {
      get
      {
        return GetProperty(UPLOAD_URI_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(UPLOAD_URI_PARAMETER_NAME, value);
      }
    }

    public string FileId
    {
      get
      {
        return GetProperty(FILE_ID_PARAMETER_NAME, "");
      }

      set
      {
        SetProperty(FILE_ID_PARAMETER_NAME, value);
      }
    }

    public FileUploadInfo() { }
  }
}
