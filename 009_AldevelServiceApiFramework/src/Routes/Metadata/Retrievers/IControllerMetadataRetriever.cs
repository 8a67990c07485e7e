/*
 * Contract for extracting a ControllerMetadata model from a reflected controller type; the
 * attribute only silences a class-coupling analysis warning.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.Reflection;
using Aldevel.Service.Api.Framework.Routes.Metadata.Models;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Retrievers
{
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not priority right now.")]
  public interface IControllerMetadataRetriever
  {
    ControllerMetadata Retrieve(IType p_Controller);
  }
}
