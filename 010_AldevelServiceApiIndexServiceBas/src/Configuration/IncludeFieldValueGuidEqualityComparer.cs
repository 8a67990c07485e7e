/*
 * Treats two include-field models as equal when their Guid strings match, whatever their names or
 * display names. Two nulls are equal; one null is not.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  internal class IncludeFieldValueGuidEqualityComparer : IEqualityComparer<IncludeFieldValueBaseModel>
  {
    public bool Equals(IncludeFieldValueBaseModel x, IncludeFieldValueBaseModel y)
    {
      if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
        return true;
      if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
        return false;

      return x.Guid == y.Guid;
    }

    public int GetHashCode(IncludeFieldValueBaseModel p_Obj)
    {
      return p_Obj.Guid.GetHashCode();
    }
  }
}
