/*
 * Pipeline step that runs a separate user-mappings pipeline for the active user's name. Each
 * mapping it returns is appended to the identity list as a User identity that keeps the mapping's
 * name and security provider. The pipeline runner is injected through the constructor, and the
 * default is a PipelineRunnerHandler over a new PipelineRunner.
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Rest.Pipelines;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider.Rest.Processors.GetSearchUserIdentities
{
  public class AddUserMappings : IProcessor<GetSearchUserIdentitiesArgs>
  {
    private static readonly Framework.Log.ILogger s_Logger = Framework.Log.AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    public AddUserMappings()
      : this(new PipelineRunnerHandler(new PipelineRunner()))
    {
    }

    public AddUserMappings(IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(() => p_PipelineRunnerHandler);

      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    public void Process(GetSearchUserIdentitiesArgs p_Args)
    {
      s_Logger.TraceEntering("Process");
      Precondition.NotNull(() => p_Args);

      // The nested pipeline's IProcessor<GetUserMappingsArgs> steps, such as
      // AddSitecoreUserEmailIdentity, fill Mappings on this args object.
      var getUserMappingArgs = new GetUserMappingsArgs(p_Args.ActiveUser.Name);
      m_PipelineRunnerHandler.RunPipeline(getUserMappingArgs);

      // Mappings are appended in the order returned, after whatever identities already exist, and
      // no existing entry is removed or merged.
      getUserMappingArgs.Mappings
                        .Select(mapping => new Identity
                          {
                            Name = mapping.Name,
                            SecurityProviderName = mapping.SecurityProviderName,
                            Type = IdentityType.User
                          })
                        .ForEach(p_Args.Identities.Add);

      s_Logger.TraceExiting("Process");
    }
  }
}
