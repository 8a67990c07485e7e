/*
 * Exposes activation to callers by delegating to a configuration files renamer. Activate takes the
 * strict path that refuses an already active instance or files already enabled. ForceActivate
 * enables only the files still disabled. The public constructor supplies a default renamer.
 */
using Aldevel.Service.Api.Framework.Contract;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
  public class InstanceActivator : IInstanceActivator
  {
    private readonly IConfigurationFilesRenamer m_ConfigurationFilesRenamer;

    public InstanceActivator()
      : this(new ConfigurationFilesRenamer())
    {
    }

    internal InstanceActivator(IConfigurationFilesRenamer p_ConfigurationFilesRenamer)
    {
      ApiPrecondition.NotNull(p_ConfigurationFilesRenamer);

      m_ConfigurationFilesRenamer = p_ConfigurationFilesRenamer;
    }

    public bool IsActivated()
    {
      return m_ConfigurationFilesRenamer.IsActivated();
    }

    public ActivatedInstanceState Activate()
    {
      return m_ConfigurationFilesRenamer.RenameAllConfigurationFiles();
    }

    public ActivatedInstanceState ForceActivate()
    {
      return m_ConfigurationFilesRenamer.RenameDisabledConfigurationFiles();
    }
  }
}
