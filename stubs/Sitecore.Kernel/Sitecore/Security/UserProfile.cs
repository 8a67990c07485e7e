// Stand-in for the host's Sitecore.Security.UserProfile: the profile of a user.
namespace Sitecore.Security
{
    public class UserProfile
    {
        public string Email { get; set; }

        public string FullName { get; set; }
    }
}
