using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Languages;
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Sitecore
{
  /// <summary>
  /// This wraps up Sitecore static Publish method.
  /// </summary>
  internal class PublisherWrapper : IPublisher
  {
    /// <summary>
    /// <para>Synchronously re-publishes a source database to a set of target databases while waiting for the operation to complete.</para>
    /// <para>"Re-publish" is similar to full "publish" operation but it only publishes those items that have been changed since the last publish.</para>
    /// <para>If a versions attribute is passed to an element, the operation will publish all the versions.</para>
    /// </summary>
    /// <param name="p_Source">Source database.</param>
    /// <param name="p_Targets">Target databases.</param>
    /// <param name="p_Languages">Languages of content to publish.</param>
    public void RepublishAndWait(IDatabaseWrapper p_Source, IEnumerable<IDatabaseWrapper> p_Targets, IEnumerable<ILanguageWrapper> p_Languages)
    {
      // Arguments are checked before any sequence is enumerated, so a null argument fails before a
      // publish job is queued.
      Precondition.NotNull(p_Source, () => p_Source);
      Precondition.NotNull(p_Targets, () => p_Targets);
      Precondition.NotNull(p_Languages, () => p_Languages);

      // Republish returns a job handle, and WaitFor blocks the calling thread until that job ends,
      // so this method returns only after publishing has finished. Targets and languages are
      // copied into arrays because the Sitecore API takes arrays, and each sequence is enumerated
      // exactly once.
      global::Sitecore.Publishing.PublishManager.WaitFor(global::Sitecore.Publishing.PublishManager.Republish(p_Source.SitecoreDatabase, p_Targets.Select(target => target.SitecoreDatabase).ToArray(),p_Languages.Select(language => language.SitecoreLanguage).ToArray()));
    }

    /// <summary>
    /// <para>Synchronously smart-publishes a source database to a set of target databases while waiting for the operation to complete.</para>
    /// <para>"Smart-publish" is similar to "republish" operation that it only publishes those items that have been chanaged since the last publish.</para>
    /// <para>The operation uses the publish date assigned to every item from the beginning of the operation and only publishes those items that
    /// have been changed after their publish date accounting for item branching and clonning logic.</para>
    /// <para>If a versions attribute is passed to an element, the operation will publish all the versions.</para>
    /// <para>Recommended use: Use smart publish when you need to publish a few new items but the default publish engine is unable to do it. This is often
    /// the case when you need to publish small changes of hih frequency, for example, if you run a Web site on several servers that use shared database
    /// and want to publish newly posted guestbook records every N minutes.</para>
    /// </summary>
    /// <param name="p_Source">Source database.</param>
    /// <param name="p_Targets">Target databases.</param>
    /// <param name="p_Languages">Languages of content to publish.</param>
    public void SmartPublishAndWait(IDatabaseWrapper p_Source, IEnumerable<IDatabaseWrapper> p_Targets, IEnumerable<ILanguageWrapper> p_Languages)
    {
      Precondition.NotNull(p_Source, () => p_Source);
      Precondition.NotNull(p_Targets, () => p_Targets);
      Precondition.NotNull(p_Languages, () => p_Languages);

      // Same blocking pattern as the republish method, but it uses PublishSmart. The thread stays
      // occupied for the whole publish.
      global::Sitecore.Publishing.PublishManager.WaitFor(global::Sitecore.Publishing.PublishManager.PublishSmart(p_Source.SitecoreDatabase, p_Targets.Select(target => target.SitecoreDatabase).ToArray(), p_Languages.Select(language => language.SitecoreLanguage).ToArray()));
    }
  }
}
