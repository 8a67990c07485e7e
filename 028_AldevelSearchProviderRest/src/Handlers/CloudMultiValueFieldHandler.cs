/*
 * Stores Cloud index multivalue fields as the given object array itself, so the base class's
 * GetMultiValueFieldValue reads them back as an array with no splitting.
 */
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Rest.Handlers
{
    /// <summary>
    /// Multi value field handler interacting with the Cloud index.
    /// </summary>
    public class CloudMultiValueFieldHandler : BaseMultiValueFieldHandler
    {
        #region Methods
        public override void SetMultiValueFieldValue(string p_FieldName, object[] p_NewValues, IDictionary<string, object> p_FieldsDictionary)
        {
            Precondition.NotNull(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_NewValues, () => p_NewValues);
            Precondition.NotNull(p_FieldsDictionary, () => p_FieldsDictionary);

            // Replaces any earlier value under the same name rather than adding to it.
            p_FieldsDictionary[p_FieldName] = p_NewValues;
        }
        #endregion
    }
}
