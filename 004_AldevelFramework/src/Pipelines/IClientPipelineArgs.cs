/*
 * Arguments of a client pipeline: parameters, database, postback status and result, with calls to
 * abort the pipeline or to wait for a postback.
 */
using System.Collections.Specialized;
using Aldevel.Framework.Databases;

namespace Aldevel.Framework.Pipelines
{
  public interface IClientPipelineArgs
  {
    void AbortPipeline();

    IDatabaseWrapper Database { get; }

    bool HasResult { get; }

    bool IsPostBack { get; }

    NameValueCollection Parameters { get; }

    string Result { get; }

    void WaitForPostBack();
  }
}
