using Aldevel.Framework.Databases;

namespace Aldevel.UI.Core.Parameters
{
    /// <summary>
    /// Resolved image data, with the URL and CSS attributes ready for rendering.
    /// </summary>
    public interface IImageProperties
    {
        #region Properties

        /// <summary>
        /// Gets the height of the image.
        /// </summary>
        /// <value>The height of the image.</value>
        int Height { get; }

        /// <summary>
        /// Gets the height CSS attribute.
        /// </summary>
        /// <value>The height CSS attribute.</value>
        string HeightCssAttribute { get; }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>The URL.</value>
        string Url { get; }

        /// <summary>
        /// Gets the width of the image.
        /// </summary>
        /// <value>The width of the image.</value>
        int Width { get; }

        /// <summary>
        /// Gets the width CSS attribute.
        /// </summary>
        /// <value>The width CSS attribute.</value>
        string WidthCssAttribute { get; }

        #endregion
    }

    /// <summary>
    /// Needs a database because the media item is read from it.
    /// </summary>
    public interface IImagePropertiesFactory
    {
        #region Methods

        /// <summary>
        /// Creates a new instance of <see cref="IImageProperties"/>
        /// </summary>
        /// <param name="p_DatabaseWrapper">Database broker object that provides database context</param>
        /// <param name="p_ImageParameter">The image parameter.</param>
        /// <returns>The new instance of <see cref="IImageProperties"/></returns>
        IImageProperties CreateImageProperties(IDatabaseWrapper p_DatabaseWrapper, IImageParameter p_ImageParameter);

        #endregion
    }
}
