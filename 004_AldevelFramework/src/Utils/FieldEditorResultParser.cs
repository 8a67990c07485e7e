/*
 * Turns a field editor result string into field descriptors by parsing it with Sitecore's
 * RenderingParametersFieldEditorOptions and wrapping each parsed field.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Shell.Applications.ContentManager;
using Sitecore.Shell.Applications.WebEdit;

#endregion

namespace Aldevel.Framework.Utils
{
  public class FieldEditorResultParser : IFieldEditorResultParser
  {
    public IEnumerable<IFieldDescriptor> Parse(string p_Result)
    {
      Precondition.NotEmpty(p_Result, () => p_Result);
      
      // The parse result is cast to FieldEditorOptions to reach Fields, and the wrappers are
      // created lazily on enumeration.
      return ((FieldEditorOptions)RenderingParametersFieldEditorOptions.Parse(p_Result)).Fields.Select(field => new FieldDescriptorWrapper(field));
    }
  }
}
