/*
 * Base for this framework's pipeline arguments: extends Sitecore PipelineArgs and leaves the
 * pipeline name and validity flag for subclasses to supply.
 */
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
  public abstract class AbstractAldevelPipelineArgs : PipelineArgs, IAldevelPipelineArgs
  {
    public abstract string PipelineName
    {
      get;
      protected set;
    }

    public abstract bool IsValid
    {
      get;
      set;
    }

    protected AbstractAldevelPipelineArgs() { }
  }
}
