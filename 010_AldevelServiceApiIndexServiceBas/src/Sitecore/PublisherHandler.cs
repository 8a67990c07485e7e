using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.Service.Api.IndexServiceBase.Sitecore
{
  /// <summary>
  /// Publish contents to a database.
  /// </summary>
  internal class PublisherHandler : IPublisherHandler
  {
    #region Private statics
    /// <summary>Logger.</summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    #endregion


    #region Private readonly instance members
    /// <summary>Publish handler inner instance.</summary>
    private readonly IPublisher m_Publisher;

    /// <summary>Sitecore database service inner access.</summary>
    private readonly ISitecoreFactory m_SitecoreFactory;

    /// <summary>Language fetcher.</summary>
    private readonly ILanguageFactory m_LanguageFactory;
    #endregion


    #region Constructors
    /// <summary>Public constructor.</summary>
    public PublisherHandler() : this(new PublisherWrapper(), new SitecoreFactoryWrapper(), new LanguageFactory())
    {
    }

    /// <summary>Constructor.</summary>
    /// <param name="p_Publisher">Instance of <see cref="IPublisher"/> to do publish operations.</param>
    /// <param name="p_SitecoreFactory">Instance of <see cref="ISitecoreFactory"/> to handle Sitecore accesses.</param>
    /// <param name="p_LanguageFactory">Instance of <see cref="ILanguageFactory"/> to retrieve Sitecore languages.</param>
    public PublisherHandler(IPublisher p_Publisher, ISitecoreFactory p_SitecoreFactory, ILanguageFactory p_LanguageFactory)
    {
      // All three collaborators are required and fail fast here; the parameterless constructor
      // supplies the Sitecore-backed wrappers, while callers can pass other implementations.
      Precondition.NotNull(p_Publisher, () => p_Publisher);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_LanguageFactory, () => p_LanguageFactory);
      // Fields are readonly and set only here, so the collaborators stay fixed for the life of the
      // handler.
      m_Publisher = p_Publisher;
      m_SitecoreFactory = p_SitecoreFactory;
      m_LanguageFactory = p_LanguageFactory;
    }
    #endregion

    #region IPublisherHandler

    /// <summary>
    /// Republishes the master database, in all its languages, to the named targets and returns once the publish is done.
    /// </summary>
    public void RepublishAndWait(IEnumerable<string> p_TargetDatabases)
    {
      s_Logger.Info("Republishing to the databases: {0}.", string.Join(", ", p_TargetDatabases));
      IDatabaseWrapper source = m_SitecoreFactory.GetDatabase(SitecoreConstants.MASTER_DATABASE);
      m_Publisher.RepublishAndWait(source, p_TargetDatabases.Select(m_SitecoreFactory.GetDatabase).ToList(), m_LanguageFactory.GetAllLanguages(source));
    }

    /// <summary>
    /// Smart-publishes the master database, in all its languages, to the named targets and returns once the publish is done.
    /// </summary>
    public void SmartPublishAndWait(IEnumerable<string> p_TargetDatabases)
    {
      s_Logger.Info("Smart publishing to the databases: {0}.", string.Join(", ", p_TargetDatabases));
      IDatabaseWrapper source = m_SitecoreFactory.GetDatabase(SitecoreConstants.MASTER_DATABASE);
      m_Publisher.SmartPublishAndWait(source, p_TargetDatabases.Select(m_SitecoreFactory.GetDatabase).ToList(), m_LanguageFactory.GetAllLanguages(source));
    }

    #endregion
  }
}
