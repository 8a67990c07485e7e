using System;
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    /// <summary>
    /// An organization
    /// </summary>
    public class OrganizationInfo : AbstractCloudObject
    {
        /// <summary>
        /// A parameter that contains the creation date of the organization.
        /// </summary>
        public const string CREATED_DATE_PARAMETER_NAME = "createdDate";

        /// <summary>
        /// A parameter that contains the display name of the organization.
        /// </summary>
        public const string DISPLAY_NAME_PARAMETER_NAME = "displayName";

        /// <summary>
        /// A parameter that contains the ID of the organization.
        /// </summary>
        public const string ID_PARAMETER_NAME = "id";

        /// <summary>
        /// A parameter that contains the license information of the organization.
        /// </summary>
        public const string LICENSE_PARAMETER_NAME = "license";

        /// <summary>
        /// A parameter that contains the information of the owner of the organization.
        /// </summary>
        public const string OWNER_PARAMETER_NAME = "owner";

        /// <summary>
        /// A parameter that contains the email of the organization.
        /// </summary>
        public const string EMAIL_PARAMETER_NAME = "email";

        /// <summary>
        /// A parameter that indicates if the organizatio is editable.
        /// </summary>
        public const string READONLY_PARAMETER_NAME = "readOnly";

        /// <summary>
        /// Gets the creation date the organization.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                // DateTime.MinValue stands for a missing creation date; compare against it before
                // using the date.
                return GetProperty(CREATED_DATE_PARAMETER_NAME, DateTime.MinValue);
            }
            set
            {
                SetProperty(CREATED_DATE_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets the display name of the organization.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return GetProperty(DISPLAY_NAME_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(DISPLAY_NAME_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets the unique ID of the organization.
        /// </summary>
        public string Id
        {
            get
            {
                return GetProperty(ID_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(ID_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets or sets the license information of the organization.
        /// </summary>
        public LicenseInfo License
        {
            get
            {
                // Null when the organization carries no "license" entry.
                return GetProperty(LICENSE_PARAMETER_NAME, (LicenseInfo)null);
            }
            set
            {
                SetProperty(LICENSE_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Gets the e-mail address of the organization owner.
        /// </summary>
        public string OwnerEmail
        {
            get
            {
                string l_Owner = "";

                // Owner yields null when the stored "owner" entry is not a dictionary, and the
                // ContainsKey call below would then throw.
                IDictionary<string, object> l_OwnerInfo = Owner;

                // A missing "email" key leaves the result empty rather than throwing.
                if (l_OwnerInfo.ContainsKey(EMAIL_PARAMETER_NAME))
                {
                    // Throws NullReferenceException when the "email" key holds null.
                    l_Owner = l_OwnerInfo[EMAIL_PARAMETER_NAME].ToString();
                }

                return l_Owner;
            }
        }

        private IDictionary<string, object> Owner
        {
            get
            {
                // The new empty dictionary is only a default for a missing entry. The "as" cast
                // turns a non-dictionary value into null.
                return GetProperty(OWNER_PARAMETER_NAME, new Dictionary<string, object>()) as IDictionary<string, object>;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates if the organization is editable.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // Defaults to true, so an organization without a "readOnly" entry is treated as
                // not editable.
                return GetProperty(READONLY_PARAMETER_NAME, true);
            }
            set
            {
                SetProperty(READONLY_PARAMETER_NAME, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationInfo"/> class, using the default dictionary provider.
        /// </summary>
        /// <remarks>
        /// Derived classes must make sure that a public serialization constructur with the <see cref="P:Aldevel.Framework.Serialization.AbstractCloudObject.UnderlyingObject"/> parameter exists.
        /// </remarks>
        public OrganizationInfo()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationInfo"/> class using the specified object.
        /// </summary>
        /// <param name="p_Dictionary">Dictionary used as storage for cloud entities. Cannot be <see langword="null"/>.</param>
        /// <remarks>
        /// Derived classes must make sure that a public serialization constructur with the <see cref="P:Aldevel.Framework.Serialization.AbstractCloudObject.UnderlyingObject"/> parameter exists.
        /// </remarks>
        public OrganizationInfo(Dictionary<string, object> p_Dictionary)
            : base(p_Dictionary)
        {
        }
    }
}
