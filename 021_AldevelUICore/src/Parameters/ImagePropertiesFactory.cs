/*
 * Creates ImageProperties instances that combine the URL utilities given at construction with the
 * database and image parameter supplied on each call. Null arguments are rejected before any
 * instance is built.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Core.Parameters
{
    public class ImagePropertiesFactory : IImagePropertiesFactory
    {
        private readonly IUrlUtilities m_UrlUtilities;

        public ImagePropertiesFactory(IUrlUtilities p_UrlUtilities)
        {
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
            m_UrlUtilities = p_UrlUtilities;
        }

        public IImageProperties CreateImageProperties(IDatabaseWrapper p_DatabaseWrapper, IImageParameter p_ImageParameter)
        {
            Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
            Precondition.NotNull(p_ImageParameter, () => p_ImageParameter);

            return new ImageProperties(p_ImageParameter, p_DatabaseWrapper, m_UrlUtilities);
        }
    }
}
