// Stand-in for the host's membership provider: the users and passwords of the host config's domains (see DomainManager); a site configures it
// as the <membership> default provider. It only reads: members that would change users do nothing.
using System;
using System.Linq;
using System.Web.Security;
using Sitecore.Security.Accounts;
using Sitecore.Security.Domains;

namespace Sitecore.Security
{
    public class DomainMembershipProvider : MembershipProvider
    {
        public override bool ValidateUser(string username, string password)
        {
            var user = DomainManager.FindUser(username);
            // The configured password is compared as plain text and case-sensitively, where a
            // hashing membership provider such as SqlMembershipProvider compares hashes of the
            // stored password.
            return user != null && user.Password == password;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            var user = DomainManager.FindUser(username);
            return user == null ? null : ToMembershipUser(user);
        }

        /// <summary>
        /// The key is read as a user name, so a Guid key of the kind SqlMembershipProvider uses
        /// finds no user here and gives null.
        /// </summary>
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => GetUser(providerUserKey as string, userIsOnline);

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            var users = DomainManager.GetDomains().SelectMany(domain => domain.Users).ToList();
            totalRecords = users.Count;
            var page = new MembershipUserCollection();
            users.Skip(pageIndex * pageSize).Take(pageSize).ToList().ForEach(user => page.Add(ToMembershipUser(user)));
            return page;
        }

        private MembershipUser ToMembershipUser(User user)
        {
            // Every user comes back approved and not locked out, with its name as the provider key
            // and DateTime.MinValue for every date, as no login or activity is ever recorded.
            return new MembershipUser(Name, user.Name, user.Name, user.Profile.Email, "", "", true, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
        }

        public override string ApplicationName { get; set; } = "sitecore";
        public override bool EnablePasswordReset => false;
        public override bool EnablePasswordRetrieval => false;
        public override int MaxInvalidPasswordAttempts => 0;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override int MinRequiredPasswordLength => 0;
        public override int PasswordAttemptWindow => 0;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Clear;
        public override string PasswordStrengthRegularExpression => "";
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => false;
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => false;
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => false;
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            status = MembershipCreateStatus.ProviderError;
            return null;
        }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => false;
        /// <summary>
        /// Always gives an empty collection and 0 records whatever the email, unlike a working
        /// provider, which returns the users whose email matches.
        /// </summary>
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            totalRecords = 0;
            return new MembershipUserCollection();
        }
        /// <summary>
        /// Always gives an empty collection and 0 records whatever the name, unlike a working
        /// provider, which returns the users whose name matches.
        /// </summary>
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            totalRecords = 0;
            return new MembershipUserCollection();
        }
        /// <summary>
        /// Fixed at 0, where a working provider counts users active within its online window.
        /// </summary>
        public override int GetNumberOfUsersOnline() => 0;
        public override string GetPassword(string username, string answer) => null;
        public override string GetUserNameByEmail(string email) => null;
        public override string ResetPassword(string username, string answer) => null;
        public override bool UnlockUser(string userName) => false;
        public override void UpdateUser(MembershipUser user)
        {
        }
    }
}
