/*
 * Exposes the index location setting stored in one configuration file. The string constructor
 * wires the default validator and a file handler that applies
 * IndexLocationConfigurationValuesXmlHandler to the named file. Read loads the file and normalizes
 * the result through EnsureIsValid. Write validates at once and returns a handle whose action
 * updates the file only when it is invoked.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation
{
  internal class IndexLocationConfigurator : IIndexLocationConfigurator
  {
    private readonly IModelValidator<IndexLocationConfigurationValues> m_ModelValidator;
    private readonly IConfigurationFileHandler<IndexLocationConfigurationValues> m_ConfigurationFileHandler;

    internal IndexLocationConfigurator(string p_ConfigurationFileName) :
      this(new IndexLocationValidator(), new ConfigurationFileHandler<IndexLocationConfigurationValues>(p_ConfigurationFileName, new IndexLocationConfigurationValuesXmlHandler()))
    {
    }

    internal IndexLocationConfigurator(IModelValidator<IndexLocationConfigurationValues> p_ModelValidator, IConfigurationFileHandler<IndexLocationConfigurationValues> p_ConfigurationFileHandler)
    {
      Precondition.NotNull(p_ModelValidator, () => () => p_ModelValidator);
      Precondition.NotNull(p_ConfigurationFileHandler, () => () => p_ConfigurationFileHandler);

      m_ModelValidator = p_ModelValidator;
      m_ConfigurationFileHandler = p_ConfigurationFileHandler;
    }

    public IndexLocationConfigurationValues Read()
    {
      var configurationFileContent = m_ConfigurationFileHandler.ReadConfigurationFile();
      // Normalizing means callers receive a model even when the handler returns null.
      return m_ModelValidator.EnsureIsValid(configurationFileContent);
    }

    public IConfiguratorHandle Write(IndexLocationConfigurationValues p_ConfigurationValues)
    {
      m_ModelValidator.Validate(p_ConfigurationValues);

      // The lambda captures the model object, so changes made to it before commit are written as
      // well.
      return new DelegateConfiguratorHandle(() => m_ConfigurationFileHandler.UpdateConfigurationFile(p_ConfigurationValues));
    }
  }
}
