/*
 * Exposes Sitecore field IDs as static properties; the layout ID is read from Sitecore's FieldIDs
 * on each access, while the others are built once from fixed GUID strings.
 */
using Sitecore;
using Sitecore.Data;

namespace Aldevel.Framework.Fields
{
    /// <summary>
    ///     Sitecore fields constants.
    /// </summary>
    public static class SitecoreFieldsConstants
    {
        public static class Analytics
        {
            /// <summary>
            ///     Gets the profile name.
            /// </summary>
            /// <value>
            ///     The profile name.
            /// </value>
            public static ID ProfileName { get; private set; }

            /// <summary>
            /// Runs once, before Analytics is first used, so ProfileName is set before any read.
            /// </summary>
            static Analytics()
            {
                ProfileName = new ID("{5D9FE5D7-4C45-4A98-A1F5-4796A6DA428B}");
            }
        }

        public static ID LayoutField { get { return FieldIDs.LayoutField; } }

        public static ID FinalLayoutField { get { return s_ParsedFinalLayoutFIeld; } }

        private static readonly ID s_ParsedFinalLayoutFIeld = ID.Parse("{04BF00DB-F5FB-41F7-8AB7-22408372A981}");
    }
}
