/*
 * Resolves an image's display width and height, CSS size declarations and media URL. Each
 * dimension comes from the image parameter when it has one. Otherwise it comes from a same-named
 * field on the media item found by the parameter's media id, and it falls back to 0. Nothing is
 * cached, so each property access re-reads the parameter and may fetch the item again. Url also
 * reads Width and Height, which adds further lookups.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Core.Parameters
{
    public class ImageProperties : IImageProperties
    {
        private static readonly ILogger s_Logger =
            AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IDatabaseWrapper m_Database;
        private readonly IImageParameter m_ImageParameter;
        private readonly IUrlUtilities m_UrlUtilities;

        /// <summary>
        /// Returns null when no media id is set. Url is then empty, and the dimensions can only
        /// come from the parameter itself.
        /// </summary>
        private IItem Item
        {
            get
            {
                if (!string.IsNullOrEmpty(m_ImageParameter.MediaId))
                {
                    return m_Database.GetItem(m_ImageParameter.MediaId);
                }

                return null;
            }
        }

        public int Height
        {
            // The item's "Height" field is consulted only when the parameter carries no height of
            // its own.
            get { return GetDimension(() => m_ImageParameter.HasHeight, () => m_ImageParameter.Height, "Height"); }
        }

        public string HeightCssAttribute
        {
            get { return GetDimensionCssAttribute("height", () => Height); }
        }

        public string Url
        {
            get
            {
                var item = Item;
                if (item == null)
                {
                    // Without a media item there is nothing to link to, so an empty string is
                    // returned instead of a URL.
                    return "";
                }

                return m_UrlUtilities.GetMediaUrl(item, Width, Height);
            }
        }

        public int Width
        {
            get { return GetDimension(() => m_ImageParameter.HasWidth, () => m_ImageParameter.Width, "Width"); }
        }

        public string WidthCssAttribute
        {
            get { return GetDimensionCssAttribute("width", () => Width); }
        }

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
        /// Precedence is the parameter value, then the item field, then 0. For example, a parameter
        /// without a width plus an item Width field of "320" yields 320, while a field of "auto"
        /// yields 0.
        /// </summary>
        private int GetDimension(Func<bool> p_ImageParameterHasDimension, Func<int> p_GetImageParameterDimension,
            string p_ItemDimensionField)
        {
            Precondition.NotEmpty(p_ItemDimensionField, () => p_ItemDimensionField);

            int dimension = 0;
            if (p_ImageParameterHasDimension())
            {
                dimension = p_GetImageParameterDimension();
            }
            else if (Item != null)
            {
                // Item is read again here, so this branch makes a second GetItem call for the same
                // media id.
                string itemDimensionValue = Item.GetFieldValue(p_ItemDimensionField);
                // When parsing fails, TryParse sets dimension to 0, so an unparsable field
                // produces 0 along with the debug message.
                if (!Int32.TryParse(itemDimensionValue, out dimension))
                {
                    s_Logger.Debug("Cannot parse item '{0}' dimension field to integer: '{1}'", p_ItemDimensionField,
                        itemDimensionValue);
                }
            }

            return dimension;
        }

        private string GetDimensionCssAttribute(string p_DimensionCssAttributeName, Func<int> p_GetDimension)
        {
            int dimension = p_GetDimension();
            // Zero or negative sizes give no declaration at all, while a width of 240 gives
            // "width: 240px;".
            if (dimension <= 0)
            {
                return "";
            }

            return string.Format("{0}: {1}px;", p_DimensionCssAttributeName, dimension);
        }
    }
}
