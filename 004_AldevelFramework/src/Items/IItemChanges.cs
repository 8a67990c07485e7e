/*
 * Lists the field changes recorded for an item and looks one up by field ID.
 */
using System.Collections.Generic;
using Sitecore.Data;
using Sitecore.Data.Fields;

namespace Aldevel.Framework.Items
{
  public interface IItemChanges
  {
    IEnumerable<IFieldChange> FieldChanges { get; }
    bool TryGetFieldChange(ID p_FieldId, out IFieldChange p_FieldChange);
  }
}
