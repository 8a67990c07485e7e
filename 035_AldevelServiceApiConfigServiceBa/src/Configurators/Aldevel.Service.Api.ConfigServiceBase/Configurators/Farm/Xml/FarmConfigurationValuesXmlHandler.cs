/*
 * Maps the farm name between FarmConfigurationValues and the XML node
 * configuration/sitecore/aldevel/defaultIndexConfiguration/farmName. Read accepts a null document
 * and trims the node text. Update writes only when a name is given, creating the node path if it
 * is absent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.SearchProvider.Configuration;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm
{
  [ExcludeFromCodeCoverage]
  internal class FarmConfigurationValuesXmlHandler : IConfigurationValuesXmlHandler<FarmConfigurationValues>
  {
    #region Logger

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Members

    private readonly XmlElementPath m_FarmNameElementPath;

    #endregion

    #region Constructors

    /// <summary>
    /// The path is built once per instance from the four base segments plus the farmName leaf, and
    /// it is reused by both Read and Update.
    /// </summary>
    public FarmConfigurationValuesXmlHandler()
    {
      var baseElement = new XmlElementPath();
      baseElement.Add("configuration");
      baseElement.Add("sitecore");
      baseElement.Add("aldevel");
      baseElement.Add("defaultIndexConfiguration");

      m_FarmNameElementPath = new XmlElementPath(baseElement);
      m_FarmNameElementPath.Add("farmName");
    }

    #endregion

    #region Implementation of IConfigurationValuesXmlHandler<FarmConfigurationValues>

    public FarmConfigurationValues Read(XmlDocument p_Content)
    {
      s_Logger.TraceEntering("Read");

      // With a null document the result has a null Name, which the validator's EnsureIsValid later
      // turns into an empty string.
      var configurationValues = new FarmConfigurationValues();

      if (p_Content != null)
      {
        configurationValues.Name = AldevelIndexConfigurationUtilities.TrimValue(p_Content.GetNodeInnerText(m_FarmNameElementPath));
      }

      s_Logger.TraceExiting("Read");
      return configurationValues;
    }

    public void Update(XmlDocument p_Content, FarmConfigurationValues p_Values)
    {
      s_Logger.TraceEntering("Update");

      Precondition.NotNull(p_Content, () => () => p_Content);
      Precondition.NotNull(p_Values, () => () => p_Values);

      // A null name leaves the existing node untouched, whereas an empty string is still written
      // over it.
      if (p_Values.Name != null)
      {
        p_Content.UpdateOrCreateNode(m_FarmNameElementPath, p_Values.Name);
      }

      s_Logger.TraceExiting("Update");
    }

    #endregion
  }
}
