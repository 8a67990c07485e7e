using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
  /// <summary>
  /// The default implementation of <see cref="ICurrentDataSourceResolver"/>.
  /// </summary>
  public class CurrentDataSourceResolver : ICurrentDataSourceResolver
  {
    /// <summary>
    /// Form field in which the page editor posts the current layout, which may include unsaved
    /// changes, as JSON.
    /// </summary>
    internal const string LAYOUT_FORM_VALUE_KEY = "scLayout";

    private readonly IWebUtil m_WebUtil;
    private readonly IWebEditUtil m_WebEditUtil;
    private readonly ILayoutDefinitionParser m_LayoutDefinitionParser;

    /// <summary>
    /// Initializes a new instance of the <see cref="CurrentDataSourceResolver"/> class.
    /// </summary>
    /// <param name="p_WebUtil">The wrapper for <see cref="Sitecore.Web.WebUtil"/>.</param>
    /// <param name="p_WebEditUtil">The wrapper for <see cref="Sitecore.Web.WebEditUtil"/>.</param>
    /// <param name="p_LayoutDefinitionParser">The wrapper for <see cref="Sitecore.Layouts.LayoutDefinition"/>.</param>
    public CurrentDataSourceResolver(IWebUtil p_WebUtil, IWebEditUtil p_WebEditUtil, ILayoutDefinitionParser p_LayoutDefinitionParser)
    {
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);
      Precondition.NotNull(p_WebEditUtil, () => p_WebEditUtil);
      Precondition.NotNull(p_LayoutDefinitionParser, () => p_LayoutDefinitionParser);

      m_WebUtil = p_WebUtil;
      m_WebEditUtil = p_WebEditUtil;
      m_LayoutDefinitionParser = p_LayoutDefinitionParser;
    }

    /// <summary>
    /// Returns an empty string when no layout is posted or no rendering matches the unique id, so
    /// callers never receive null from this method.
    /// </summary>
    public string GetCurrentDataSourceIdForLayoutId(string p_LayoutId)
    {
      Precondition.NotEmpty(p_LayoutId, () => p_LayoutId);

      string currentDataSource = "";

      string currentLayoutXml = GetCurrentLayoutXml();

      if (!string.IsNullOrEmpty(currentLayoutXml))
      {
        IRenderingDefinition currentLayoutDefinition = GetCurrentLayoutDefinition(currentLayoutXml, p_LayoutId);
        if (currentLayoutDefinition != null)
        {
          currentDataSource = currentLayoutDefinition.Datasource;
        }
      }
      return currentDataSource;
    }

    /// <summary>
    /// Returns the current layout definition from a given xml.
    /// </summary>
    /// <param name="p_CurrentLayoutXml">The current layout XML.</param>
    /// <param name="p_LayoutId">The p_ layout identifier.</param>
    /// <returns></returns>
    private IRenderingDefinition GetCurrentLayoutDefinition(string p_CurrentLayoutXml, string p_LayoutId)
    {
      // Uses the device the client is editing, so a rendering with the same unique id on another
      // device is not matched.
      return m_LayoutDefinitionParser
        .Parse(p_CurrentLayoutXml)
        .GetDevice(m_WebEditUtil.GetClientDeviceId().ToString())
        .GetRenderingByUniqueId(p_LayoutId);
    }

    /// <summary>
    /// Return the current layout xml form value, if any.
    /// </summary>
    private string GetCurrentLayoutXml()
    {
      string formValue = m_WebUtil.GetFormValue(LAYOUT_FORM_VALUE_KEY);

      if (string.IsNullOrEmpty(formValue))
      {
        return "";
      }

      // The posted layout is JSON and must become XML before the layout parser can read it.
      return m_WebEditUtil.ConvertJSONLayoutToXML(formValue);
    }
  }
}
