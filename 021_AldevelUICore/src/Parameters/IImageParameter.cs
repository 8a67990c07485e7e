namespace Aldevel.UI.Core.Parameters
{
    /// <summary>
    /// HasHeight and HasWidth tell whether a dimension was supplied, since Height and Width are
    /// plain ints with no way to mark a missing value.
    /// </summary>
    public interface IImageParameter
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance has a height.
        /// </summary>
        /// <value><c>true</c> if this instance has a height; otherwise, <c>false</c>.</value>
        bool HasHeight { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has a width.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has a width; otherwise, <c>false</c>.
        /// </value>
        bool HasWidth { get; }

        /// <summary>
        /// Gets or sets the height of the image.
        /// </summary>
        /// <value>The height of the image.</value>
        int Height { get; set; }

        /// <summary>
        /// Gets or sets the media identifier.
        /// </summary>
        /// <value>The media identifier.</value>
        string MediaId { get; set; }

        /// <summary>
        /// Gets or sets the width of the image.
        /// </summary>
        /// <value>The width of the image.</value>
        int Width { get; set; }

        #endregion
    }

    /// <summary>
    /// Turns an image field's XML into an image parameter; a null string yields the default values.
    /// </summary>
    public interface IImageParameterSerializer
    {
        /// <summary>
        /// Deserializes <paramref name="p_ImageFieldXmlValue"/> into a <see cref="IImageParameter"/>.
        /// </summary>
        /// <param name="p_ImageFieldXmlValue">The image field containing a new <see cref="IImageParameter"/> in XML format. If null, default <see cref="IImageParameter"/> values will be used.</param>
        /// <returns>The raw deserialized image values.</returns>
        IImageParameter DeserializeFromXmlString(string p_ImageFieldXmlValue);

    }
}
