/*
 * Turns framework field descriptors into Sitecore rendering parameters field editor options and
 * returns them wrapped for the framework.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Data;
using Sitecore.Shell.Applications.WebEdit;

namespace Aldevel.Framework.Pipelines
{
  public class RenderingParametersOptionsFactory : IRenderingParametersOptionsFactory
  {
    public IRenderingParametersFieldEditorOptions GetFieldEditorOptions(IEnumerable<IFieldDescriptor> p_Fields)
    {
      Precondition.NotNull(p_Fields, () => p_Fields);

      return new RenderingParametersFieldEditorOptionsWrapper(CreateOptions(p_Fields));
    }

    private RenderingParametersFieldEditorOptions CreateOptions(IEnumerable<IFieldDescriptor> p_Fields)
    {
      // Cast requires every descriptor to be a FieldDescriptorWrapper, and any other
      // IFieldDescriptor implementation throws InvalidCastException once the sequence is
      // enumerated.
      return new RenderingParametersFieldEditorOptions(p_Fields.Cast<FieldDescriptorWrapper>().Select<FieldDescriptorWrapper, FieldDescriptor>(field => field.FieldDescriptor));
    }
  }
}
