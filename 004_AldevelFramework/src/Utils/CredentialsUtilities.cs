using System;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
    public static class CredentialsUtilities
    {
        /// <summary>
        /// The domain allows letters, digits, dots and hyphens; the username allows a wider set of
        /// symbols but no backslash.
        /// </summary>
        private static Regex s_DomainUsernameRegex = new Regex(@"^([A-Za-z0-9.\-]+)\\([A-Za-z0-9~!#$%^&(){}'`_\.\-]+)$");

        private const int REGEX_DOMAIN_GROUP_INDEX = 1;
        private const int REGEX_USERNAME_GROUP_INDEX = 2;

        public static void GetDomainAndUsername(string p_FullUsername, out string p_Domain, out string p_Username)
        {
            Precondition.NotEmpty(p_FullUsername, () => p_FullUsername);

            Match match = s_DomainUsernameRegex.Match(p_FullUsername);

            if (!match.Success)
            {
                throw new FormatException("The user is not in the domain\\username format.");
            }

            p_Domain = match.Groups[REGEX_DOMAIN_GROUP_INDEX].Value;
            p_Username = match.Groups[REGEX_USERNAME_GROUP_INDEX].Value;
        }
    }
}
