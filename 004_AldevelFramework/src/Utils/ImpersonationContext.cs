/*
 * Runs the current thread as a given Windows user until Dispose is called. The constructor checks
 * its arguments, then ImpersonateUser drops any impersonation already active on the thread. It
 * then logs the user on through advapi32, duplicates the resulting token, and impersonates the
 * duplicate through WindowsIdentity. Both token handles and the impersonation context are kept in
 * fields so that Dispose can close them and undo the switch. Any Win32 or security failure is
 * raised as an IdentityException.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Represents an impersonation context.
  /// </summary>
  public class ImpersonationContext : IDisposable
  {
    /// <summary>
    /// Logon type and provider passed to LogonUserA.
    /// </summary>
    private const int LOGON32_LOGON_INTERACTIVE = 2;
    private const int LOGON32_PROVIDER_DEFAULT = 0;
    /// <summary>
    /// Impersonation level passed to DuplicateToken when the logon token is copied.
    /// </summary>
    private const int SECURITY_IMPERSONATION_LEVEL = 2;
    /// <summary>
    /// LogonUserA and DuplicateToken return zero on failure, which is the value this constant
    /// matches.
    /// </summary>
    private const int FAILURE_CODE = 0;
    /// <summary>
    /// These fields are the state Dispose releases; IntPtr.Zero marks a handle that was never
    /// opened.
    /// </summary>
    private WindowsImpersonationContext m_ImpersonationContext;
    private IntPtr m_Token;
    private IntPtr m_TokenDuplicate;

    /// <summary>
    /// Instantiates an ImpersonationContext and performs a context switch.
    /// </summary>
    /// <param name="p_Domain">The domain of the user to impersonate.</param>
    /// <param name="p_Username">The nusername to impersonate.</param>
    /// <param name="p_Password">The password of the specified user.</param>
    /// <exception cref="IdentityException">Thrown when the impersonation failed.</exception>
    public ImpersonationContext(string p_Domain, string p_Username, string p_Password)
    {
      Precondition.NotEmpty(p_Domain, () => p_Domain);
      Precondition.NotEmpty(p_Username, () => p_Username);
      Precondition.NotNull(p_Password, () => p_Password);

      ImpersonateUser(p_Domain, p_Username, p_Password);
    }

    /// <summary>
    /// Executes the determined method to impersonate a user.
    /// </summary>
    /// <param name="p_Domain">Domain of the user to impersonate.</param>
    /// <param name="p_UserName">Username of the user to impersonate.</param>
    /// <param name="p_Password">Matching Password.</param>
    private void ImpersonateUser(string p_Domain, string p_UserName, string p_Password)
    {
      // Both handles start at IntPtr.Zero so that Dispose skips any handle a later step did not
      // open.
      m_Token = IntPtr.Zero;
      m_TokenDuplicate = IntPtr.Zero;

      // Drops any impersonation already on the thread, so the logon and duplication run under the
      // process identity.
      if (!RevertToSelf())
      {
        throw new IdentityException("Unable to revert the current impersonation context.", ExceptionUtilities.GetWin32Exception());
      }

      // On failure, ExceptionUtilities.GetWin32Exception wraps the last Win32 error, which
      // SetLastError = true on the import makes available.
      if (LogonUserA(p_UserName, p_Domain, p_Password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref m_Token) == FAILURE_CODE)
      {
        throw new IdentityException("Unable to impersonate the specified user.", ExceptionUtilities.GetWin32Exception());
      }

      // The duplicate handle, not the logon handle, is the one that gets impersonated.
      if (DuplicateToken(m_Token, SECURITY_IMPERSONATION_LEVEL, ref m_TokenDuplicate) == FAILURE_CODE)
      {
        throw new IdentityException("Unable to duplicate the access token for the specified user.", ExceptionUtilities.GetWin32Exception());
      }

      m_ImpersonationContext = GetImpersonationContextFromToken(m_TokenDuplicate);
    }

    private static WindowsImpersonationContext GetImpersonationContextFromToken(IntPtr p_TokenPtr)
    {
      WindowsImpersonationContext impersonationContext = null;

      try
      {
        // The WindowsIdentity is disposed right after Impersonate; only the returned context is
        // kept, and Dispose later uses it to revert the switch.
        using (var windowsIdentity = new WindowsIdentity(p_TokenPtr))
        {
          impersonationContext = windowsIdentity.Impersonate();
        }
      }
      catch (System.Security.SecurityException ex)
      {
        throw new IdentityException("Unable to impersonate the user from the retrieved token.", ex);
      }

      return impersonationContext;
    }

    /// <summary>
    /// Performs a revert of the impersonation context.
    /// </summary>
    public void Dispose()
    {
      // Disposing the impersonation context last returns the thread to the identity it had when
      // Impersonate was called.
      if (m_Token != IntPtr.Zero)
      {
        CloseHandle(m_Token);
      }

      if (m_TokenDuplicate != IntPtr.Zero)
      {
        CloseHandle(m_TokenDuplicate);
      }

      if (m_ImpersonationContext != null)
      {
        m_ImpersonationContext.Dispose();
      }
    }

    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern int LogonUserA(String lpszUserName, String lpszDomain, String lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool RevertToSelf();

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool CloseHandle(IntPtr handle);
  }
}
