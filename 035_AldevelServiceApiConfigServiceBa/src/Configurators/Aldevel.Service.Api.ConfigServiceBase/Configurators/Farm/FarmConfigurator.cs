/*
 * Reads and writes the farm settings. Read loads the values through the file handler, normalizes
 * them with the validator, then adds the effective name taken from the loaded configuration. Write
 * validates at once but puts off the file update until Apply is called on the returned handle. The
 * name stored in the file and the name read from the loaded configuration are kept in two separate
 * properties.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.SearchProvider.Configuration;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm
{
  [ExcludeFromCodeCoverage]
  internal class FarmConfigurator : IFarmConfigurator
  {
    #region Members

    private readonly IModelValidator<FarmConfigurationValues> m_ModelValidator;
    private readonly IConfigurationFileHandler<FarmConfigurationValues> m_ConfigurationFileHandler;
    private readonly ISitecoreFactory m_SitecoreFactory;

    #endregion

    #region Constructors

    /// <summary>
    /// All three dependencies are required. The factory passes a FarmValidator, a file handler for
    /// the search provider file and a SitecoreFactoryWrapper.
    /// </summary>
    internal FarmConfigurator(IModelValidator<FarmConfigurationValues> p_ModelValidator,
                              IConfigurationFileHandler<FarmConfigurationValues> p_ConfigurationFileHandler,
                              ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_ModelValidator, () => () => p_ModelValidator);
      Precondition.NotNull(p_ConfigurationFileHandler, () => () => p_ConfigurationFileHandler);
      Precondition.NotNull(p_SitecoreFactory, () => () => p_SitecoreFactory);

      m_ModelValidator = p_ModelValidator;
      m_ConfigurationFileHandler = p_ConfigurationFileHandler;
      m_SitecoreFactory = p_SitecoreFactory;
    }

    #endregion

    #region Implementation of IConfigurationReader<out FarmConfigurationValues>

    public FarmConfigurationValues Read()
    {
      var configurationValues = m_ConfigurationFileHandler.ReadConfigurationFile();
      // EnsureIsValid returns a new object rather than the one read from the file, so a null or
      // missing name arrives here as an empty string instead of null.
      configurationValues = m_ModelValidator.EnsureIsValid(configurationValues);

      // The effective name is read from the configuration node that the factory resolves, not from
      // the file, so it can differ from Name. A missing node yields null through the ?. operator
      // before trimming.
      var effectiveName = m_SitecoreFactory.GetConfigNode("aldevel/defaultIndexConfiguration/farmName")?.InnerText;
      configurationValues.EffectiveName = AldevelIndexConfigurationUtilities.TrimValue(effectiveName);

      return configurationValues;
    }

    #endregion

    #region Implementation of IConfigurationWriter<in FarmConfigurationValues>

    public IConfiguratorHandle Write(FarmConfigurationValues p_ConfigurationValues)
    {
      // Validation throws InvalidApiModelException before any handle exists, so an invalid model
      // never reaches the file.
      m_ModelValidator.Validate(p_ConfigurationValues);

      // The lambda captures the caller's object, so any change made to it before Apply is what
      // gets written.
      return new DelegateConfiguratorHandle(() =>
                                              {
                                                m_ConfigurationFileHandler.UpdateConfigurationFile(p_ConfigurationValues);
                                              });
    }

    #endregion
  }
}
