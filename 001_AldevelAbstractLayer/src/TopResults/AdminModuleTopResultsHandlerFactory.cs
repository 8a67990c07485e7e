using System;
using Aldevel.AdminService;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Implementation of <see cref="IAdminModuleTopResultsHandlerFactory" />.
  /// </summary>
  public class AdminModuleTopResultsHandlerFactory : IAdminModuleTopResultsHandlerFactory
  {
    private readonly IAldevelIndexConfigurationFactory m_AldevelIndexConfigurationFactory;
    private readonly IAdminServiceClientFactory m_AdminServiceClientFactory;
    private readonly ITopResultComparer m_TopResultComparer;
    private readonly ITopResultSitecoreKeyHandler m_TopResultSitecoreKeyHandler;

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminModuleTopResultsHandlerFactory" /> class.
    /// </summary>
    /// <param name="p_AldevelIndexConfigurationFactory">The AldevelIndexConfiguration factory.</param>
    /// <param name="p_AdminServiceClientFactory">The admin service client factory.</param>
    /// <param name="p_TopResultComparer">The top result comparer.</param>
    /// <param name="p_TopResultSitecoreKeyHandler">A helper class for generating and parsing Sitecore keys.</param>
    [Obsolete("Use the other constructor instead.")]
    public AdminModuleTopResultsHandlerFactory(IAldevelIndexConfigurationFactory p_AldevelIndexConfigurationFactory, IAdminServiceClientFactory p_AdminServiceClientFactory, ITopResultComparer p_TopResultComparer, ITopResultSitecoreKeyHandler p_TopResultSitecoreKeyHandler)
      : this(p_AdminServiceClientFactory, p_TopResultComparer, p_TopResultSitecoreKeyHandler)
    {
      // Runs after the chained constructor, which has already checked and stored the other three
      // arguments.
      Precondition.NotNull(() => p_AldevelIndexConfigurationFactory);
      m_AldevelIndexConfigurationFactory = p_AldevelIndexConfigurationFactory;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminModuleTopResultsHandlerFactory" /> class.
    /// </summary>
    /// <param name="p_AdminServiceClientFactory">The admin service client factory.</param>
    /// <param name="p_TopResultComparer">The top result comparer.</param>
    /// <param name="p_TopResultSitecoreKeyHandler">A helper class for generating and parsing Sitecore keys.</param>
    public AdminModuleTopResultsHandlerFactory(IAdminServiceClientFactory p_AdminServiceClientFactory, ITopResultComparer p_TopResultComparer, ITopResultSitecoreKeyHandler p_TopResultSitecoreKeyHandler)
    {
      Precondition.NotNull(() => p_AdminServiceClientFactory);
      Precondition.NotNull(() => p_TopResultComparer);
      Precondition.NotNull(() => p_TopResultSitecoreKeyHandler);
      m_AdminServiceClientFactory = p_AdminServiceClientFactory;
      m_TopResultComparer = p_TopResultComparer;
      m_TopResultSitecoreKeyHandler = p_TopResultSitecoreKeyHandler;
    }

    /// <summary>
    /// Creates an instance of <see cref="IAdminModuleTopResultsHandler" />.
    /// </summary>
    /// <returns>An IAdminModuleTopResultsHandler instance.</returns>
    [Obsolete("Use \"CreateTopResultsHandler(AldevelIndexConfiguration)\" instead.")]
    public IAdminModuleTopResultsHandler CreateTopResultsHandler()
    {
      // Only valid when built with the obsolete constructor; with the other one,
      // m_AldevelIndexConfigurationFactory stays null.
      AldevelIndexConfiguration indexConfiguration = m_AldevelIndexConfigurationFactory.GetDefaultConfiguration();
      return CreateTopResultsHandler(indexConfiguration);
    }

    /// <summary>
    /// Creates an instance of <see cref="IAdminModuleTopResultsHandler" />.
    /// </summary>
    /// <param name="p_IndexConfiguration">The Aldevel index configuration.</param>
    /// <returns>An IAdminModuleTopResultsHandler instance.</returns>
    public IAdminModuleTopResultsHandler CreateTopResultsHandler(AldevelIndexConfiguration p_IndexConfiguration)
    {
      Precondition.NotNull(() => p_IndexConfiguration);
      // A new handler and client are made on each call, one per index configuration.
      IAdminServiceClient adminServiceClient = m_AdminServiceClientFactory.GetAdminServiceClient(p_IndexConfiguration.AdminServiceConfiguration);
      return new AdminModuleTopResultsHandler(adminServiceClient, m_TopResultComparer, m_TopResultSitecoreKeyHandler);
    }
  }
}
