/*
 * Holds seven string keys, all lowercase or camelCase such as "datasource" and "selectedIndex";
 * being const, each value is copied into the code that references it, so a changed value needs
 * callers rebuilt.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class AldevelClientParametersConstants
  {
    public const string DATA_SOURCE =
      "datasource";

    public const string DEVICE_ID =
      "deviceId";

    public const string FIELDS =
      "fields";

    public const string HANDLE_NAME =
      "handleName";

    public const string REFERENCE_ID =
      "referenceId";

    public const string SELECTED_INDEX =
      "selectedIndex";

    public const string TITLE =
      "title";
  }
}
