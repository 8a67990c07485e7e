using System;
using Aldevel.Framework.Processor;

namespace Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate
{
  /// <summary>
  /// Serves as a base class to process <see cref="InheritsFromAldevelTemplateArgs"/>.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public abstract class InheritsFromAldevelTemplateProcessor
  {
    /// <summary>
    /// Each step reads and mutates the shared args, so order matters: inheritance checks rely on
    /// ids added by earlier steps.
    /// </summary>
    public abstract void Process(InheritsFromAldevelTemplateArgs p_Args);
  }
}
