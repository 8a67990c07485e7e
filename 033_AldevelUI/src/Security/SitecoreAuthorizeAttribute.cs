using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Security
{
    /// <summary>
    /// Determines whether access is granted depending on the current
    /// <see cref="Sitecore.Context.User">Sitecore's user</see>
    /// authentication status.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SitecoreAuthorizeAttribute : AuthorizeAttribute
    {
        #region Fields

        private readonly ISitecoreContext m_SitecoreContext;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SitecoreAuthorizeAttribute"/> class.
        /// </summary>
        public SitecoreAuthorizeAttribute() : this(new SitecoreContextWrapper()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SitecoreAuthorizeAttribute"/> class.
        /// </summary>
        /// <param name="p_SitecoreContext">The sitecore context.</param>
        public SitecoreAuthorizeAttribute(ISitecoreContext p_SitecoreContext)
        {
            // Fails construction on a null context, so AuthorizeCore never has to handle a missing
            // context.
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
            m_SitecoreContext = p_SitecoreContext;
        }

        #endregion

        #region Methods

        /// <summary>
        /// When overridden, provides an entry point for custom authorization checks.
        /// </summary>
        /// <param name="p_HttpContext">The HTTP context.</param>
        /// <returns>
        /// True when <see name="Sitecore" /> user is authenticated; otherwise false.
        /// </returns>
        protected override bool AuthorizeCore(HttpContextBase p_HttpContext)
        {
            // The check looks only at the Sitecore user's authentication state and ignores the
            // HTTP context, so any signed-in Sitecore user is granted access regardless of roles.
            return m_SitecoreContext.IsCurrentUserAuthenticated();
        }

        #endregion
    }
}
