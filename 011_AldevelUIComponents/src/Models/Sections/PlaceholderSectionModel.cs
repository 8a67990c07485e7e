/*
 * Models a placeholder section that takes its id and placeholder key from the rendering context
 * and builds an editor label from that key. It derives from BaseComponentModel directly, so it has
 * no properties type and registers no validators.
 */
using Aldevel.UI.Components.RenderingContext;

namespace Aldevel.UI.Components.Models.Sections
{
  public class PlaceholderSectionModel : BaseComponentModel, IPlaceholderSectionModel
  {
    private const string COMPONENT_NAME = "Placeholder Section";
    private const string PLACEHOLDER_KEY_PARAMETER_NAME = "PlaceholderKey";

    /// <summary>
    /// Within this class, Id is assigned only during rendering-context initialization, so it holds
    /// no value before then.
    /// </summary>
    public override string Id
    {
      get;
      protected set;
    }

    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      // Passes the class name to the rendering context's GetUniqueId to obtain the id.
      Id = p_RenderingContext.GetUniqueId(typeof(PlaceholderSectionModel).Name);
      // Reads the key from the rendering parameters under the name "PlaceholderKey".
      PlaceholderKey = p_RenderingContext.RenderingParameters[PLACEHOLDER_KEY_PARAMETER_NAME];
    }

    public string PlaceholderKey
    {
      get;
      private set;
    }

    public bool HasPlaceholderKey
    {
      get { return !string.IsNullOrEmpty(PlaceholderKey); }
    }

    public string VisibleText
    {
      get
      {
        // An empty key gives "Placeholder Section: Edit this component properties to define a
        // placeholder key", and a key "main" gives "Placeholder Section: main".
        var placeholderKeyInfo = HasPlaceholderKey ? PlaceholderKey : "Edit this component properties to define a placeholder key";
        return string.Format("{0}: {1}", COMPONENT_NAME, placeholderKeyInfo);
      }
    }
  }
}
