/*
 * Wraps one user identity configuration as a cloud object stored under the "UserIdentity" property
 * key. Equality and hashing depend on the username only, so two wrappers whose configs differ just
 * in password compare equal.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    public class UserIdentities : AbstractCloudObject
    {
        public const string FIELD_USER_IDENTITY_PROPERTY_NAME = "UserIdentity";

        public UserIdentityConfig UserIdentity
        {
            get
            {
                // A new empty UserIdentityConfig is passed to GetProperty as the default value for
                // this key.
                return GetProperty(FIELD_USER_IDENTITY_PROPERTY_NAME, new UserIdentityConfig());
            }
            set
            {
                SetProperty(FIELD_USER_IDENTITY_PROPERTY_NAME, value);
            }
        }

        public UserIdentities()
        {
        }

        public UserIdentities(Dictionary<String, Object> p_Dictionary)
            : base(p_Dictionary)
        {
        }

        public UserIdentities(UserIdentityConfig p_UserIdentity)
        {
            UserIdentity = p_UserIdentity;
        }

        public override bool Equals(Object p_Obj)
        {
            // A non-UserIdentities argument becomes null through the as cast, and the typed
            // overload then returns false.
            return Equals(p_Obj as UserIdentities);
        }

        public bool Equals(UserIdentities p_OtherParameter)
        {
            // Passing false skips the password check, so configs ("bob","x") and ("bob","y") count
            // as equal here.
            return p_OtherParameter != null && UserIdentity.Equals(p_OtherParameter.UserIdentity, false);
        }

        public override int GetHashCode()
        {
            // Only the username is hashed, which matches Equals ignoring the password.
            return UserIdentity.Username.GetHashCode();
        }
    }
}
