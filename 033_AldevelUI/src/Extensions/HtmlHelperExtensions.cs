using System;
using System.Web.Mvc;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Extensions
{
    /// <summary>
    /// Static class that extends the <see cref="HtmlHelper">Html Helper</see> object with Aldevel's ASPX syntax.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public static class HtmlHelperExtensions
    {
        #region Fields

        /// <summary>
        /// One helper is cached per thread, so requests served on the same thread share an
        /// instance, and concurrent threads never share one.
        /// </summary>
        [ThreadStatic]
        private static AldevelMvcHelper s_AldevelHelper;

        #endregion

        #region Methods

        /// <summary>
        /// Instantiate a new Aldevel Helper which hold the MVC HTML extension methods.
        /// </summary>
        /// <param name="p_HtmlHelper">The HTML helper.</param>
        /// <returns>The created AldevelMvcHelper.</returns>
        public static AldevelMvcHelper Aldevel(this HtmlHelper p_HtmlHelper)
        {
            Precondition.NotNull(p_HtmlHelper, () => p_HtmlHelper);

            // The helper argument is checked but not otherwise used; the cached instance is
            // returned for every call on this thread.
            return s_AldevelHelper ?? (s_AldevelHelper = new AldevelMvcHelper());
        }

        #endregion
    }
}
