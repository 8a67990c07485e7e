using System;
using System.Threading;
using System.Web.Configuration;
using System.Web.Security;

using log4net;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.Security.Accounts;

using Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions;
using Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
    public class SitecoreLogin : IDisposable
    {
        private readonly bool m_IsAuthenticated;

        /// <summary>
        /// Set from 0 to 1 by the first Dispose call; it is an int so Interlocked can update it.
        /// </summary>
        private int m_Disposed;

        public SitecoreLogin(SitecoreCredentials p_Credentials)
        {
            if (p_Credentials != null)
            {
                // For example, Domain "sitecore" and Username "admin" give "sitecore\admin".
                string username = p_Credentials.Domain + "\\" + p_Credentials.Username;

                if (Membership.ValidateUser(username, p_Credentials.Password))
                {
                    m_IsAuthenticated = true;
                    UserSwitcher.Enter(User.FromName(username, true));
                }
                else
                {
                    throw new SitecoreWebServiceInvalidCredentialException(Messages.SitecoreWebServiceMessage.InvalidCredential());
                }
            }
            else
            {
                throw new SitecoreWebServiceInvalidCredentialException(Messages.SitecoreWebServiceMessage.NoCredentialsProvided());
            }
        }

        ~SitecoreLogin()
        {
            // If the constructor threw, m_IsAuthenticated is still false, so this finalizer call
            // does nothing.
            Dispose(false);
        }

        private void Dispose(bool p_Disposing)
        {
            // Only the first call sees 0 and does the work. A later explicit Dispose, or the
            // finalizer, is skipped.
            if (Interlocked.CompareExchange(ref m_Disposed, 1, 0) == 0)
            {
                if (m_IsAuthenticated)
                {
                    // The switch is expected to be exited through the explicit Dispose. Arriving
                    // here from the finalizer means the scope was never disposed.
                    SitecoreAssert.Check(p_Disposing);

                    UserSwitcher.Exit();
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Implemented explicitly, so callers need a using block or a cast to IDisposable.
        /// SuppressFinalize stops the finalizer from running later.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
