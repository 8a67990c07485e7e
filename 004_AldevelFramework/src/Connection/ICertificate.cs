/*
 * Minimal certificate view exposing the X.509 subject name and thumbprint, as X509Certificate2
 * does.
 */
using System.Security.Cryptography.X509Certificates;

namespace Aldevel.Framework.Connection
{
    public interface ICertificate
    {
        X500DistinguishedName SubjectName { get; }
        string Thumbprint { get; }
    }
}
