/*
 * Holds a username and password as cloud object properties under the keys "userName" and
 * "password", and each getter passes an empty string as its default. Every equality check requires
 * matching usernames. The flagged overload decides whether passwords must also match, and the
 * object override always checks them.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    public class UserIdentityConfig : AbstractCloudObject
    {
        private const string USERNAME_PARAMETER_NAME = "userName";
        private const string PASSWORD_PARAMETER_NAME = "password";

        public String Username
        {
            get
            {
                return GetProperty(USERNAME_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(USERNAME_PARAMETER_NAME, value);
            }
        }

        public String Password
        {
            get
            {
                return GetProperty(PASSWORD_PARAMETER_NAME, "");
            }
            set
            {
                SetProperty(PASSWORD_PARAMETER_NAME, value);
            }
        }

        public UserIdentityConfig()
        {
        }

        public UserIdentityConfig(Dictionary<String, Object> p_Dictionary)
            : base(p_Dictionary)
        {
        }

        public UserIdentityConfig(String p_Username, String p_Password)
        {
            Username = p_Username;
            Password = p_Password;
        }

        public override bool Equals(System.Object p_Obj)
        {
            // Object comparison passes true, so both username and password must match. An argument
            // of another type becomes null and yields false.
            return Equals(p_Obj as UserIdentityConfig, true);
        }

        /// <summary>
        /// The string Equals calls are ordinal and case-sensitive. With p_ValidatePassword false
        /// the password is never read, so ("ann","1") equals ("ann","2").
        /// </summary>
        public bool Equals(UserIdentityConfig p_OtherConfig, bool p_ValidatePassword)
        {
            return p_OtherConfig != null
                   && Username.Equals(p_OtherConfig.Username)
                   && (!p_ValidatePassword || Password.Equals(p_OtherConfig.Password));
        }

        public override int GetHashCode()
        {
            // XOR combines both string hashes, mirroring the full username-and-password comparison
            // done by Equals(object).
            return Username.GetHashCode() ^ Password.GetHashCode();
        }
    }
}
