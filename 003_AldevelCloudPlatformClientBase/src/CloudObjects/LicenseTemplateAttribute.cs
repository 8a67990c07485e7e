using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// Attributes that associates a license template name to a custom <see cref="LicenseInfo"/> class.
    /// </summary>
    public class LicenseTemplateAttribute : Attribute
    {
        /// <summary>
        /// Gets the license template name.
        /// </summary>
        public string LicenseTemplateName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseTemplateAttribute"/> class.
        /// </summary>
        /// <param name="p_LicenseTemplateName">License template name.</param>
        public LicenseTemplateAttribute(string p_LicenseTemplateName)
        {
            // An empty or null template name is rejected when the attribute is built, so every
            // tagged LicenseInfo class has a usable name to look up.
            Precondition.NotEmpty(p_LicenseTemplateName, () => () => p_LicenseTemplateName);

            LicenseTemplateName = p_LicenseTemplateName;
        }
    }
}
