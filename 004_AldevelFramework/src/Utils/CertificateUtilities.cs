using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Aldevel.Framework.Utils
{
    public static class CertificateUtilities
    {
        /// <summary>
        /// Matches every character that is not a hexadecimal digit, so a thumbprint with spaces or
        /// separators becomes a bare hex string.
        /// </summary>
        private static readonly Regex s_CertificateThumbprintRegex = new Regex("[^A-Fa-f0-9]", RegexOptions.Compiled);
        private const string CERTIFICATE_THUMBPRINT_REGEX = "[^A-Fa-f0-9]";

        /// <summary>
        /// Imports the specified certificate into the specified store.  The action is done while impersonating a local admin while the <see cref="System.Security.Cryptography.X509Certificates.X509Store"/> is opened.
        /// </summary>
        /// <param name="p_Certificate">The certificate to be imported into the cert store.</param>
        /// <param name="p_Store">Which store should we import our certificate into.</param>
        /// <param name="p_PrivateKeyPassword">The private key password.</param>
        /// <param name="p_AdministratorDomainName">The administrator domain name.</param>
        /// <param name="p_AdministratorUsername">The administrator username.</param>
        /// <param name="p_AdministratorPassword">The administrator password.</param>
        public static void ImportCertificate(Stream p_Certificate,
            StoreName p_Store,
            string p_PrivateKeyPassword,
            string p_AdministratorDomainName,
            string p_AdministratorUsername,
            string p_AdministratorPassword)
        {
            Precondition.NotNull(p_Certificate, () => () => p_Certificate);
            Precondition.IsTrue(p_Certificate.CanRead, "The stream cannot be read");
            Precondition.NotEmpty(p_PrivateKeyPassword, () => () => p_PrivateKeyPassword);
            Precondition.NotEmpty(p_AdministratorDomainName, () => () => p_AdministratorDomainName);
            Precondition.NotEmpty(p_AdministratorUsername, () => () => p_AdministratorUsername);
            Precondition.NotEmpty(p_AdministratorPassword, () => () => p_AdministratorPassword);

            // The certificate is loaded before impersonating, so a bad file or password fails
            // without the administrator logon being used.
            var certificate = GetCertificateFromStream(p_Certificate, p_PrivateKeyPassword);

            // Impersonation spans only the store write and ends when the using block is left, even
            // when AddCertificateToStore throws.
            using (new ImpersonationContext(p_AdministratorDomainName, p_AdministratorUsername, p_AdministratorPassword))
            {
                AddCertificateToStore(certificate, p_Store);
            }
        }

        /// <summary>
        /// Example: "ab cd:12" becomes "abcd12". Letter case is kept as given.
        /// </summary>
        public static string RemoveInvalidCharacters(string p_CertificateThumbprint)
        {
            Precondition.NotEmpty(p_CertificateThumbprint, () => () => p_CertificateThumbprint);

            return s_CertificateThumbprintRegex.Replace(p_CertificateThumbprint, string.Empty);
        }

        /// <summary>
        /// Get the certificate from the stream. Attempts to use private key password.  Throws exceptions if certificate could not be used.
        /// </summary>
        /// <param name="p_Stream">The stream to load from.</param>
        /// <param name="p_PrivateKeyPassword">The private key password.</param>
        /// <returns>The loaded certificate.</returns>
        private static X509Certificate2 GetCertificateFromStream(Stream p_Stream, string p_PrivateKeyPassword)
        {
            X509Certificate2 certificate = null;
            // The whole stream is read into memory before loading.
            var bytes = p_Stream.GetBytesFromStream();
            try
            {
                certificate = new X509Certificate2(bytes, p_PrivateKeyPassword,
                    X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
            }
            catch (System.Security.Cryptography.CryptographicException exception)
            {
                // The two failure causes are told apart only by the text of the exception message,
                // so a message without "password" is reported as a certificate failure.
                if (exception.Message.ContainsIgnoreCase("password"))
                {
                    throw new PrivateKeyException("Unable to use the specified private key password.", exception);
                }
                else
                {
                    throw new CertificateException("Unable to load the specified certificate.", exception);
                }
            }

            return certificate;
        }

        /// <summary>
        /// Adds the certificate to store.
        /// </summary>
        /// <param name="p_Certificate">The certificate.</param>
        /// <param name="p_Store">which certificate store to use.</param>
        private static void AddCertificateToStore(X509Certificate2 p_Certificate, StoreName p_Store)
        {
            // Always uses the LocalMachine location; only the store name can be chosen by the
            // caller.
            X509Store store = new X509Store(p_Store, StoreLocation.LocalMachine);
            try
            {
                // OpenExistingOnly makes a store name that does not exist fail rather than create
                // a new store.
                store.Open(OpenFlags.OpenExistingOnly | OpenFlags.ReadWrite);
                store.Add(p_Certificate);
            }
            catch (Exception e)
            {
                // Any failure while opening or adding is wrapped with the store name, and the
                // store is still closed in finally.
                throw new CertificateException(
                    string.Format("Unable to add the certificate to the '{0}' store.", p_Store), e);
            }
            finally
            {
                store.Close();
            }
        }
    }
}
