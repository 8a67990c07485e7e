/*
 * Queries items by field name across the given index databases.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Fields
{
    public interface IFieldQueryHelper
    {
        IEnumerable<IItem> QueryByFieldName(string p_FieldName, IEnumerable<IDatabaseWrapper> p_IndexDatabases);
    }
}
