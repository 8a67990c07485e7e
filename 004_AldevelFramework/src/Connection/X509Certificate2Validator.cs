using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Connection
{
    /// <summary>
    /// Inspired from the "X509ThumbprintValidator" class as defined here:
    /// http://msdn.microsoft.com/en-us/library/system.identitymodel.configuration.x509thumbprintvalidator(v=vs.90).aspx
    /// 
    /// This class is a trimmed version of this.
    /// </summary>
    public class X509Certificate2Validator : X509CertificateValidator
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string m_CertificateThumbprint;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Object"/> class.
        /// </summary>
        public X509Certificate2Validator()
        {
        }

        public X509Certificate2Validator(string p_CertificateThumbprint)
        {
            // The thumbprint is cleaned once here so that each Validate only compares strings.
            m_CertificateThumbprint = EnsureCertificateThumbprintHasValidCharacters(p_CertificateThumbprint);
        }


        /// <summary>
        /// Compares the X.509 certificate thumbprint with the expected one.
        /// </summary>
        /// <param name="p_Certificate">The certificate.</param>
        public override void Validate(X509Certificate2 p_Certificate)
        {
            // Without a configured thumbprint, the certificate must chain to a trusted root.
            if (string.IsNullOrEmpty(m_CertificateThumbprint))
            {
                ChainTrust.Validate(p_Certificate);
                return;
            }

            Validate(new X509Certificate2Wrapper(p_Certificate));
        }

        /// <summary>
        /// Takes the interface so tests can supply a certificate without a real X509Certificate2.
        /// </summary>
        internal void Validate(ICertificate p_Certificate)
        {
            s_Logger.TraceEntering("Validate");

            Precondition.NotNull(p_Certificate, () => p_Certificate);
            s_Logger.Debug("Validating certificate: {0}", p_Certificate);

            if (!IsCertificateThumbprintValid(p_Certificate))
            {
                throw new SecurityTokenValidationException(string.Format("Invalid certificate {0}. Thumbprint comparison failed.", p_Certificate.SubjectName));
            }

            s_Logger.TraceExiting("Validate");
        }

        private string EnsureCertificateThumbprintHasValidCharacters(string p_CertificateThumbprint)
        {
            if (!string.IsNullOrEmpty(p_CertificateThumbprint))
            {
                return CertificateUtilities.RemoveInvalidCharacters(p_CertificateThumbprint);
            }

            // Null or empty is kept as is, so Validate checks the chain instead of the
            // thumbprint.
            return p_CertificateThumbprint;
        }

        private bool IsCertificateThumbprintValid(ICertificate p_Certificate)
        {
            // A certificate is rejected when no thumbprint is configured or its thumbprint is
            // null.
            return !string.IsNullOrEmpty(m_CertificateThumbprint)
                && (p_Certificate.Thumbprint != null
                && StringUtilities.EqualsIgnoreCase(p_Certificate.Thumbprint, m_CertificateThumbprint));
        }
    }
}
