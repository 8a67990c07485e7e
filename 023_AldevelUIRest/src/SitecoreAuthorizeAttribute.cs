#region Imports

using System.Web;
using System.Web.Mvc;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

#endregion

namespace Aldevel.UI.Rest
{
    /// <summary>
    /// Class SitecoreAuthorizeAttribute.
    /// </summary>
    internal class SitecoreAuthorizeAttribute : AuthorizeAttribute
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and never null after construction; the parameterless
        /// constructor supplies the live Sitecore context.
        /// </summary>
        private readonly ISitecoreContext m_SitecoreContext;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SitecoreAuthorizeAttribute"/> class.
        /// </summary>
        public SitecoreAuthorizeAttribute()
            : this(new SitecoreContextWrapper())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SitecoreAuthorizeAttribute"/> class.
        /// </summary>
        /// <param name="p_SitecoreContext">The Sitecore context.</param>
        public SitecoreAuthorizeAttribute(ISitecoreContext p_SitecoreContext)
        {
            // Fails at construction, so a null context is caught before any request reaches
            // AuthorizeCore.
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_SitecoreContext = p_SitecoreContext;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// When overridden, provides an entry point for custom authorization checks.
        /// </summary>
        /// <param name="p_HttpContext">The HTTP context, which encapsulates all HTTP-specific information about an individual HTTP request.</param>
        /// <returns>
        ///   <c>true</c> if the user is authorized; otherwise, <c>false</c>.
        /// </returns>
        protected override bool AuthorizeCore(HttpContextBase p_HttpContext)
        {
            // Authorization depends only on the Sitecore user being signed in; roles and users set
            // on the attribute are not checked, and the HTTP context is unused.
            return m_SitecoreContext.IsCurrentUserAuthenticated();
        }

        #endregion
    }
}
