/*
 * Builds field editor options for rendering parameters from a set of field descriptors.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Pipelines
{
  public interface IRenderingParametersOptionsFactory
  {
    IRenderingParametersFieldEditorOptions GetFieldEditorOptions( IEnumerable<IFieldDescriptor> p_Fields );
  }
}
