/*
 * Adapts a Sitecore layout RenderingReference to IRenderingReference and exposes its placeholder
 * key and rendering ID directly. Settings are wrapped when read, which parses their parameter
 * string into a dictionary view.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

using Sitecore.Data;
using Sitecore.Layouts;

namespace Aldevel.Framework.Renderings
{
  public class RenderingReferenceWrapper : IRenderingReference
  {
    private readonly RenderingReference m_RenderingReference;

    public string Placeholder
    {
      get { return m_RenderingReference.Placeholder; }
    }

    public ID RenderingId
    {
      get { return m_RenderingReference.RenderingID; }
    }

    public IRenderingSettings Settings
    {
      get
      {
        // A new RenderingSettingsWrapper is built, and the parameters parsed again, on every read.
        // Null settings stay null.
        return m_RenderingReference.Settings == null
                 ? null
                 : new RenderingSettingsWrapper(m_RenderingReference.Settings, new WebUtilWrapper());
      }
    }

    public RenderingReferenceWrapper(RenderingReference p_RenderingReference)
    {
      Precondition.NotNull(p_RenderingReference, () => p_RenderingReference);

      m_RenderingReference = p_RenderingReference;
    }
  }
}
