/*
 * The beta version is named "beta" and maps to numeric value 0.
 */
using System;

namespace Aldevel.Service.Api.Framework.Version
{
  public static class ApiVersionConstants
  {
    public const string BETA_VERSION_NAME = "beta";
    public const int BETA_VERSION_NUMERIC_VALUE = 0;
  }
}
