/*
 * Stores a multi-value field in a field dictionary as one string, joining the values with the
 * separator inherited from the base handler after null checks on all three arguments.
 */
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.Rest.Handlers
{
  using Framework.CNL;

  using Precondition = Framework.CNL.Precondition;

  public class OnPremisesMultiValueFieldHandler : BaseMultiValueFieldHandler
  {
    public override void SetMultiValueFieldValue(string p_FieldName, object[] p_NewValues, IDictionary<string, object> p_FieldsDictionary)
    {
      Precondition.NotNull(p_FieldName, () => () => p_FieldName);
      Precondition.NotNull(p_NewValues, () => () => p_NewValues);
      Precondition.NotNull(p_FieldsDictionary, () => () => p_FieldsDictionary);
      // Null elements become empty strings in the joined result, and an empty array yields an
      // empty string.
      var newValuesStr = string.Join(MULTI_VALUE_FIELD_SEPARATOR.ToString(), p_NewValues);
      // The indexer adds the key or replaces any earlier value.
      p_FieldsDictionary[p_FieldName] = newValuesStr;
    }
  }
}
