/*
 * Maps the body indexing mode to and from an XML configuration document through an updater that
 * the factory creates for each document. Read reports "Rich" when rich body indexing is enabled
 * and "None" otherwise, and it never fills IndexPermissions. Update adds or removes rich body
 * indexing by matching the value without regard to case. It leaves the document untouched when the
 * value is null or empty, and throws InvalidBodyIndexingException for any other text.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Configuration;
using System.Xml;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  internal class DocumentOptionsConfigurationValuesBodyXmlHandler : IConfigurationValuesXmlHandler<DocumentOptionsConfigurationValues>
  {
    private readonly IBodyIndexingConfigurationUpdaterFactory m_BodyIndexingConfigurationUpdaterFactory;

    internal DocumentOptionsConfigurationValuesBodyXmlHandler() :
      this(new BodyIndexingConfigurationUpdaterFactory())
    {
    }

    internal DocumentOptionsConfigurationValuesBodyXmlHandler(IBodyIndexingConfigurationUpdaterFactory p_BodyIndexingConfigurationUpdaterFactory)
    {
      Precondition.NotNull(p_BodyIndexingConfigurationUpdaterFactory, () => () => p_BodyIndexingConfigurationUpdaterFactory);

      m_BodyIndexingConfigurationUpdaterFactory = p_BodyIndexingConfigurationUpdaterFactory;
    }

    public DocumentOptionsConfigurationValues Read(XmlDocument p_Content)
    {
      Precondition.NotNull(p_Content, () => () => p_Content);

      // A fresh updater is bound to the given document on every call, so no state is carried
      // between documents.
      var bodyIndexingConfigurationUpdater = m_BodyIndexingConfigurationUpdaterFactory.Create(p_Content);

      return new DocumentOptionsConfigurationValues
      {
        BodyIndexing = bodyIndexingConfigurationUpdater.IsRichBodyIndexingEnabled() ? DocumentOptionsConfigurationValues.BODY_RICH : DocumentOptionsConfigurationValues.BODY_NONE
      };
    }

    public void Update(XmlDocument p_Content, DocumentOptionsConfigurationValues p_Values)
    {
      Precondition.NotNull(p_Content, () => () => p_Content);
      Precondition.NotNull(p_Values, () => () => p_Values);

      var bodyIndexingConfigurationUpdater = m_BodyIndexingConfigurationUpdaterFactory.Create(p_Content);

      // A null or empty mode means "keep what the file has", so no updater method is called.
      if (!string.IsNullOrEmpty(p_Values.BodyIndexing))
      {
        // The match ignores case, so "none" and "NONE" both remove rich body indexing.
        if (p_Values.BodyIndexing.EqualsIgnoreCase(DocumentOptionsConfigurationValues.BODY_NONE))
        {
          bodyIndexingConfigurationUpdater.RemoveRichBodyIndexing();
          return;
        }
        if (p_Values.BodyIndexing.EqualsIgnoreCase(DocumentOptionsConfigurationValues.BODY_RICH))
        {
          bodyIndexingConfigurationUpdater.AddRichBodyIndexing();
          return;
        }

        // Any text that matches neither name ends here, for example "Full".
        throw new InvalidBodyIndexingException(p_Values.BodyIndexing);
      }
    }
  }
}
