/*
 * Supplies an IFieldFetcher that reports no fields, returning an empty sequence on every call.
 */
using Aldevel.Framework.Fields;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.AbstractLayer.FieldManagement
{
    public class NoopFieldFetcher : IFieldFetcher
    {
        public IEnumerable<FieldInformation> ListFieldInformation()
        {
            return Enumerable.Empty<FieldInformation>();
        }
    }
}
