using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Databases;
using System;

namespace Aldevel.UI.Parameters
{
  /// <summary>
  /// Image properties based on an <see cref="IImageParameter"/> instance.
  /// This uses the <see cref="IImageParameter.MediaId"/> to get the media URL.
  /// If some values are not specified in the <see cref="IImageParameter"/> instance, the values are retrieved from the media Item.
  /// For example:
  /// - If <see cref="IImageParameter.HasWidth"/> is <c>false</c> (default), Width property is retrieved from the media Item "Width" field.
  /// - If <see cref="IImageParameter.HasWidth"/> is <c>true</c>, Width property is <see cref="IImageParameter.Width"/>.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ImageProperties : IImageProperties
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IImageParameter m_ImageParameter;

    private readonly IDatabaseWrapper m_Database;

    private readonly IUrlUtilities m_UrlUtilities;

    private IItem Item
    {
      get
      {
        // The item is fetched again from the database on every read, and Url reads it several
        // times.
        return string.IsNullOrEmpty(m_ImageParameter.MediaId) ? null : m_Database.GetItem(m_ImageParameter.MediaId);
      }
    }

    public string Url
    {
      get
      {
        if (Item == null)
        {
          return "";
        }

        // Width and Height are worked out before the URL is built, so a missing dimension becomes
        // 0 or the item's field value.
        return m_UrlUtilities.GetMediaUrl(Item, Width, Height);
      }
    }

    /// <summary>
    /// If the Width is not specified in the current rendering parameters, 
    /// we get the image Width from the <see cref="Item"/> "Width" field.
    /// </summary>
    public int Width
    {
      get
      {
        return GetDimension(() => m_ImageParameter.HasWidth, () => m_ImageParameter.Width, "Width");
      }
    }

    /// <summary>
    /// If the Height is not specified in the current rendering parameters,
    /// we get the image Height from the <see cref="Item"/> "Height" field.
    /// </summary>
    public int Height
    {
      get
      {
        return GetDimension(() => m_ImageParameter.HasHeight, () => m_ImageParameter.Height, "Height");
      }
    }

    public string WidthCssAttribute
    {
      get
      {
        return GetDimensionCssAttribute("width", () => Width);
      }
    }

    public string HeightCssAttribute
    {
      get
      {
        return GetDimensionCssAttribute("height", () => Height);
      }
    }

    /// <summary>
    /// The <see cref="ImageProperties"/> constructor.
    /// </summary>
    /// <param name="p_ImageParameter">The <see cref="IImageParameter"/> .</param>
    /// <param name="p_Database">The Sitecore database.</param>
    /// <param name="p_UrlUtilities">The URL utilities.</param>
    public ImageProperties(IImageParameter p_ImageParameter, IDatabaseWrapper p_Database, IUrlUtilities p_UrlUtilities)
    {
      Precondition.NotNull(p_ImageParameter, () => p_ImageParameter);
      Precondition.NotNull(p_Database, () => p_Database);
      Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

      m_ImageParameter = p_ImageParameter;
      m_Database = p_Database;
      m_UrlUtilities = p_UrlUtilities;
    }

    /// <summary>
    /// Gets the dimension. Uses the current image's dimension if specified, else falls back using the Sitecore media item's dimension.
    /// </summary>
    /// <param name="p_ImageParameterHasDimension">A func returning whether the current <see cref="IImageParameter"/> instance has a dimension value.</param>
    /// <param name="p_GetImageParameterDimension">A function to get the dimension value out of the current <see cref="IImageParameter"/>.</param>
    /// <param name="p_ItemDimensionField">The name of the field pointing to the dimension of the media item.</param>
    /// <returns>The dimension value.</returns>
    /// <exception cref="ArgumentException"><para><paramref name="p_ItemDimensionField"/> is <c>null</c> or is empty.</para></exception>
    private int GetDimension(Func<bool> p_ImageParameterHasDimension, Func<int> p_GetImageParameterDimension, string p_ItemDimensionField)
    {
      Precondition.NotEmpty(p_ItemDimensionField, () => p_ItemDimensionField);

      // Stays 0 when the parameter has no value and there is no item; a failed TryParse also sets
      // it to 0.
      var dimension = 0;

      if (p_ImageParameterHasDimension())
      {
        dimension = p_GetImageParameterDimension();
      }
      else if (Item != null)
      {
        var itemDimension = Item.GetFieldValue(p_ItemDimensionField);
        if (!int.TryParse(itemDimension, out dimension))
        {
          s_Logger.Debug("Cannot parse item '{0}' dimension field to integer: '{1}'", p_ItemDimensionField, itemDimension);
        }
      }

      return dimension;
    }

    private string GetDimensionCssAttribute(string p_DimensionCssAttributeName, Func<int> p_GetDimension)
    {
      var dimension = p_GetDimension();

      // Zero or negative yields no CSS, so an unknown size adds no width or height rule. For
      // example, 120 gives "width: 120px;".
      if (dimension <= 0)
      {
        return "";
      }

      return string.Format("{0}: {1}px;", p_DimensionCssAttributeName, dimension);
    }
  }
}
