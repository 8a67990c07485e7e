/*
 * Adapts an X509Certificate2 to the ICertificate interface by forwarding its thumbprint and
 * subject name. GetRealCertificate hands back the wrapped instance.
 */
using System.Security.Cryptography.X509Certificates;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Connection
{
    public class X509Certificate2Wrapper : ICertificate
    {
        private readonly X509Certificate2 m_Certificate;

        public string Thumbprint
        {
            get
            {
                return m_Certificate.Thumbprint;
            }
        }

        public X500DistinguishedName SubjectName
        {
            get
            {
                return m_Certificate.SubjectName;
            }
        }

        public X509Certificate2Wrapper(X509Certificate2 p_Certificate)
        {
            // Rejecting null here means the forwarding properties never dereference a null
            // certificate.
            Precondition.NotNull(p_Certificate, () => p_Certificate);

            m_Certificate = p_Certificate;
        }

        public X509Certificate2 GetRealCertificate()
        {
            return m_Certificate;
        }
    }
}
