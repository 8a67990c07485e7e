using System;
using System.Linq.Expressions;

using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// Attributes that associates an organization type name to a custom organization class.
    /// </summary>
    public class OrganizationTemplateAttribute : Attribute
    {
        /// <summary>
        /// Gets the organization type name.
        /// </summary>
        public string OrganizationTemplateName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationTemplateAttribute"/> class.
        /// </summary>
        /// <param name="p_OrganizationTemplateName">Organization type name.</param>
        public OrganizationTemplateAttribute(string p_OrganizationTemplateName)
        {
            // An empty or null template name is rejected when the attribute is built, so every
            // tagged organization class has a usable name to look up.
            Precondition.NotEmpty(p_OrganizationTemplateName, () => () => p_OrganizationTemplateName);

            OrganizationTemplateName = p_OrganizationTemplateName;
        }
    }
}
