using Aldevel.Framework.CNL;
using Aldevel.UI.Parameters;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    ///   Factory used to create image properties.
    /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ImagePropertiesFactory : IImagePropertiesFactory
    {
        private readonly IUrlUtilities m_UrlUtilities;

      /// <summary>
      ///   Initializes a new instance of the <see cref="ImagePropertiesFactory" /> class.
      /// </summary>
      /// <param name="p_UrlUtilities">The url utilities.</param>
      public ImagePropertiesFactory(IUrlUtilities p_UrlUtilities)
        {
            Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

            m_UrlUtilities = p_UrlUtilities;
        }

      /// <summary>
      ///   Creates the image properties.
      /// </summary>
      /// <param name="p_DatabaseWrapper">The database wrapper.</param>
      /// <param name="p_ImageParameter">The image parameter.</param>
      /// <returns>The image paramters.</returns>
      public IImageProperties CreateImageProperties(IDatabaseWrapper p_DatabaseWrapper, IImageParameter p_ImageParameter)
        {
            Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
            Precondition.NotNull(p_ImageParameter, () => p_ImageParameter);

            return new ImageProperties(p_ImageParameter, p_DatabaseWrapper, m_UrlUtilities);
        }
    }
}
