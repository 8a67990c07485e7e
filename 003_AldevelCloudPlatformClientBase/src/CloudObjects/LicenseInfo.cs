using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// The license information of an organization.
    /// </summary>
    public class LicenseInfo : AbstractCloudObject
    {
        /// <summary>
        /// A parameter that gets or sets the "type" of license.
        /// </summary>
        public const string TYPE_PARAMETER_NAME = "type";

        /// <summary>
        /// A parameter that contains the email of the person who owns the license.
        /// </summary>
        public const string OWNER_EMAIL_PARAMETER_NAME = "ownerEmail";

        /// <summary>
        /// A parameter that contains the organization name.
        /// </summary>
        public const string ORGANIZATION_NAME_PARAMETER_NAME = "organizationName";

        /// <summary>
        /// A parameter that contains the organization ID.
        /// </summary>
        public const string ORGANIZATION_ID_PARAMETER_NAME = "organizationId";

        /// <summary>
        /// A parameter that contains the product name.
        /// </summary>
        public const string PRODUCT_NAME_PARAMETER_NAME = "productName";

        /// <summary>
        /// A parameter that contains the product edition.
        /// </summary>
        public const string PRODUCT_EDITION_PARAMETER_NAME = "productEdition";

        /// <summary>
        /// A parameter that contains the type (on premise or cloud) of product.
        /// </summary>
        public const string PRODUCT_TYPE_PARAMETER_NAME = "productType";

        /// <summary>
        /// A parameter that contains the advanced properties of the license.
        /// </summary>
        public const string PROPERTIES_PARAMETER_NAME = "properties";

        /// <summary>
        /// Cached wrapper over the "properties" entry, so Properties returns the same
        /// LicenseProperties instance until the setter replaces it, and edits made through it
        /// persist between reads.
        /// </summary>
        private Lazy<LicenseProperties> m_LicenseProperties;

        /// <summary>
        /// Gets or sets the license owner email.
        /// </summary>
        public string OwnerEmail
        {
            get
            {
                return GetProperty(OWNER_EMAIL_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(OWNER_EMAIL_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the organization which the license belongs to.
        /// </summary>
        public string OrganizationName
        {
            get
            {
                return GetProperty(ORGANIZATION_NAME_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(ORGANIZATION_NAME_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the id of the organization which the license belongs to.
        /// </summary>
        public string OrganizationId
        {
            get
            {
                return GetProperty(ORGANIZATION_ID_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(ORGANIZATION_ID_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the product of the license.
        /// </summary>
        public string ProductName
        {
            get
            {
                return GetProperty(PRODUCT_NAME_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(PRODUCT_NAME_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the edition of the product of the license.
        /// </summary>
        public string ProductEdition
        {
            set
            {
                SetProperty(PRODUCT_EDITION_PARAMETER_NAME, value);
            }
            get
            {
                return GetProperty(PRODUCT_EDITION_PARAMETER_NAME, "");
            }
        }

        /// <summary>
        /// Type of product of the license.
        /// </summary>
        /// <example>
        /// "CLOUD" or "ON_PREMISE"
        /// </example>
        public string ProductType
        {
            set
            {
                SetProperty(PRODUCT_TYPE_PARAMETER_NAME, value);
            }
            get
            {
                return GetProperty(PRODUCT_TYPE_PARAMETER_NAME, "");
            }
        }

        /// <summary>
        /// Gets or sets the edition name of the license proeprties
        /// </summary>
        public string EditionName
        {
            get
            {
                // EditionName lives inside the nested properties object, not at the top level, so
                // reading or writing it forces the lazy wrapper to be built.
                return Properties.EditionName;
            }
            set
            {
                Properties.EditionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the license.
        /// </summary>
        public string Type
        {
            get
            {
                return GetProperty(TYPE_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(TYPE_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the advanced license properties.
        /// </summary>
        public LicenseProperties Properties
        {
            get
            {
                // First access builds the wrapper from whatever the "properties" entry holds at
                // that moment; later changes to the underlying entry made without the setter are
                // not seen.
                return m_LicenseProperties.Value;
            }
            set
            {
                // The cache is reset before the new value is stored so the next read rebuilds from
                // the stored entry instead of returning the previous wrapper.
                m_LicenseProperties = new Lazy<LicenseProperties>(CreateLicenseProperty);
                // The value is stored as given, and the next Properties read wraps the stored
                // entry again rather than returning this object.
                SetProperty(PROPERTIES_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Indicates if the license corresponds to an On Premises product.
        /// </summary>
        public bool IsOnPremises
        {
            get
            {
                // Fixed result, independent of ProductType; this client treats every license as
                // cloud.
                return false;
            }
        }

        /// <summary>
        /// Indicates if the license corresponds to a cloud product.
        /// </summary>
        public bool IsCloud
        {
            get
            {
                // Fixed result, independent of ProductType; IsCloud and IsOnPremises are always
                // opposite.
                return true;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInfo"/> class, using the default dictionary provider.
        /// </summary>
        /// <remarks>
        /// Derived classes must make sure that a public serialization constructur with the <see cref="P:Aldevel.Framework.Serialization.AbstractCloudObject.UnderlyingObject"/> parameter exists.
        /// </remarks>
        public LicenseInfo()
        {
            // Every constructor must create the lazy factory, or the first Properties read throws
            // a NullReferenceException.
            m_LicenseProperties = new Lazy<LicenseProperties>(CreateLicenseProperty);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInfo"/> class using the specified object.
        /// </summary>
        /// <param name="p_Dictionary">Dictionary used as storage for cloud entities. Cannot be <see langword="null"/>.</param>
        /// <remarks>
        /// Derived classes must make sure that a public serialization constructur with the <see cref="P:Aldevel.Framework.Serialization.AbstractCloudObject.UnderlyingObject"/> parameter exists.
        /// </remarks>
        public LicenseInfo(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
        {
            m_LicenseProperties = new Lazy<LicenseProperties>(CreateLicenseProperty);
        }

        private LicenseProperties CreateLicenseProperty()
        {
            // A missing "properties" entry, or one not stored as Dictionary<string, object>, gives
            // a wrapper over a new empty dictionary. That dictionary is not written back, so edits
            // to it are lost unless Properties is assigned.
            return new LicenseProperties(GetProperty(PROPERTIES_PARAMETER_NAME) as Dictionary<string, object> ?? new Dictionary<string, object>());
        }
    }
}
