/*
 * Obsolete constants holding braced GUID item IDs. One names a range operators folder, and four
 * name between operators that differ in which boundaries are included: both, neither, lower only,
 * or upper only.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class RangeOperatorIDs
  {
    public const string RANGE_OPERATORS_FOLDER = "{7F53A51C-054B-4277-A17F-8D4CDF47DE8A}";
    public const string BETWEEN_EXCLUDING_BOUNDARIES = "{58B41C65-4BCA-4AA6-A641-5AE9D3426D07}";
    public const string BETWEEN_INCLUDING_BOUNDARIES = "{9B9DE64E-4E78-407D-8740-5BDCC2B6AC13}";
    public const string BETWEEN_INCLUDING_LOWER_BOUND_ONLY = "{45153D15-FBF7-4080-BCBE-388FACF3A561}";
    public const string BETWEEN_INCLUDING_UPPER_BOUND_ONLY = "{B56976AB-A7AB-4CDC-939A-AD7C2446CBEA}";
  }
}
