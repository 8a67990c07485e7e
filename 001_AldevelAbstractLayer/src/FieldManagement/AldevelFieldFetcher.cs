/*
 * Supplies the metadata field list as FieldInformation objects, rebuilding each from the metadata
 * field's name and FieldType so its OriginalFieldType comes from the reverse Sitecore type
 * mapping.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Sitecore.Data;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.AbstractLayer.FieldManagement
{
  public class AldevelFieldFetcher : IFieldFetcher
  {
    #region Fields
    
    /// <summary>
    /// Holds the deferred query rather than a materialized list, so every enumeration runs it again
    /// and creates fresh objects.
    /// </summary>
    private IEnumerable<FieldInformation> m_FieldsCache;
    #endregion

    #region Methods

    public IEnumerable<FieldInformation> ListFieldInformation()
    {
      return m_FieldsCache ?? (m_FieldsCache =
                              MetadataNames.GetFieldsInformation()
                                           .Select(
                                             field => new FieldInformation(field.OriginalFieldName, field.FieldType)));
    }

    #endregion
  }
}
