/*
 * XML wrapper that stores the encrypted license code as a licenseCode element under a license
 * root.
 */
using System.Xml.Serialization;

namespace Aldevel.SearchProvider.Licensing.Utilities
{
    [XmlRoot( "license" )]
    public class LicenseXmlObject
    {
        [XmlElement( "licenseCode" )]
        public string LicenseCode { get; set; }
    }
}
