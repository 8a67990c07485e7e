/*
 * Numbered error codes for web service failures, from an unsupported version to roles or domains
 * with too many users.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions
{
  [Serializable]
  public enum ErrorCodes
  {
    /// <summary>
    /// NONE is zero, so a default-initialized value means no error.
    /// </summary>
    NONE = 0,

    NOT_SUPPORTED_VERSION = 1,
    HISTORY_ENGINE_NOT_CONFIGURED = 2,
    ITEMID_NOT_FOUND = 3,
    ITEMPATH_NOT_FOUND = 4,
    ITEM_ERROR = 5,
    BLOB_ERROR = 6,
    INVALID_SITE = 7,
    INVALID_DATABASE = 8,
    INVALID_STARTPATH = 9,
    INVALID_USERNAME_PASSWORD = 10,
    INVALID_ROLE_NAME = 11,
    EXPANDING_ROLE_ERROR = 12,
    INVALID_LANGUAGE = 13,
    DOMAIN_TOO_MANY_USERS = 14,
    ROLE_TOO_MANY_USERS = 15
  }
}
