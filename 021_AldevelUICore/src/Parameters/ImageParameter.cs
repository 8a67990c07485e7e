/*
 * Holds an image's media id and optional width and height. The Has flags report whether a
 * dimension was ever assigned, while the int getters return 0 when it was not.
 */
using System;

namespace Aldevel.UI.Core.Parameters
{
    public class ImageParameter : IImageParameter
    {
        private int? m_Height;
        private int? m_Width;

        public bool HasHeight
        {
            get { return m_Height != null; }
        }

        public bool HasWidth
        {
            get { return m_Width != null; }
        }

        public int Height
        {
            get
            {
                if (!m_Height.HasValue)
                {
                    return 0;
                }

                return m_Height.Value;
            }
            // Negative input is clamped to 0 but still counts as set, so assigning -5 gives Height
            // 0 with HasHeight true.
            set { m_Height = Math.Max(0, value); }
        }

        public string MediaId { get; set; }

        public int Width
        {
            get
            {
                if (!m_Width.HasValue)
                {
                    return 0;
                }

                return m_Width.Value;
            }
            set { m_Width = Math.Max(0, value); }
        }
    }
}
