/*
 * Combines two file handlers into a single document options model: the permissions flag comes from
 * the security handler and the body mode comes from the body handler. Read merges the two and
 * normalizes the result through the validator. Write validates at once but defers both file
 * updates to the returned handle, so nothing is written until that handle runs its action.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Configuration;
using System;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  internal class DocumentOptionsConfigurator : IDocumentOptionsConfigurator
  {
    private readonly IModelValidator<DocumentOptionsConfigurationValues> m_Validator;

    private readonly IConfigurationFileHandler<DocumentOptionsConfigurationValues> m_SecurityHandler;
    private readonly IConfigurationFileHandler<DocumentOptionsConfigurationValues> m_BodyHandler;

    internal DocumentOptionsConfigurator(IModelValidator<DocumentOptionsConfigurationValues> p_Validator, IConfigurationFileHandler<DocumentOptionsConfigurationValues> p_SecurityHandler, IConfigurationFileHandler<DocumentOptionsConfigurationValues> p_BodyHandler)
    {
      Precondition.NotNull(p_Validator, () => () => p_Validator);
      Precondition.NotNull(p_SecurityHandler, () => () => p_SecurityHandler);
      Precondition.NotNull(p_BodyHandler, () => () => p_BodyHandler);
      m_Validator = p_Validator;
      m_SecurityHandler = p_SecurityHandler;
      m_BodyHandler = p_BodyHandler;
    }

    public DocumentOptionsConfigurationValues Read()
    {
      var securityFileContent = m_SecurityHandler.ReadConfigurationFile();
      var bodyFileContent = m_BodyHandler.ReadConfigurationFile();
      // The body content is the base object, so the flag is copied onto it before the validator
      // normalizes it.
      bodyFileContent.IndexPermissions = securityFileContent.IndexPermissions;
      return m_Validator.EnsureIsValid(bodyFileContent);
    }

    public IConfiguratorHandle Write(DocumentOptionsConfigurationValues p_ConfigurationValues)
    {
      m_Validator.Validate(p_ConfigurationValues);

      // The lambda captures the model object, so changes made to it before commit are what gets
      // written.
      Action commitAction = () =>
      {
        // The security file is updated first and the body file second.
        m_SecurityHandler.UpdateConfigurationFile(p_ConfigurationValues);
        m_BodyHandler.UpdateConfigurationFile(p_ConfigurationValues);
      };

      return new DelegateConfiguratorHandle(commitAction);
    }
  }
}
