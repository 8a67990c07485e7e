using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Sitecore.ContentSearch;

namespace Aldevel.Service.Api.IndexServiceBase.Fields
{
  /// <summary>
  /// Supplies field information for mandatory fields and Aldevel special fields.
  /// </summary>
  internal interface ISpecialFieldInformationProvider
  {
    IEnumerable<FieldInformation> GetMandatoryFieldsInformation(IDocumentBuilderOptions p_DocumentBuilderOptions);
    IEnumerable<FieldInformation> GetAldevelSpecialFieldsInformation();
  }
}
