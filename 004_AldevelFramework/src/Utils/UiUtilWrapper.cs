using Aldevel.Framework.CNL;
using Sitecore;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    ///    Provides an overloadable wrapper for <see cref="Sitecore.UIUtil"/>.
    /// </summary>
    public class UiUtilWrapper : IUiUtil
    {
        #region Public Methods

        public string GetUri(string p_Uri)
        {
            p_Uri.NotEmpty(()=>p_Uri);
            // Empty or null URIs are rejected before the platform call.
            return UIUtil.GetUri(p_Uri);
        }

        #endregion

    }
}
