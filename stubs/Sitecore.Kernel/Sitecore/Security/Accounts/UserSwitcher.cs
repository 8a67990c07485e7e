// Stand-in for the host's Sitecore.Security.Accounts.UserSwitcher: makes a user the context user of this thread until disposed.
using System;
using System.Collections.Generic;

namespace Sitecore.Security.Accounts
{
    public class UserSwitcher : IDisposable
    {
        [ThreadStatic]
        private static Stack<User> s_Users;

        public UserSwitcher(string userName, bool isAuthenticated) : this(User.FromName(userName, isAuthenticated))
        {
        }

        public UserSwitcher(User user)
        {
            Enter(user);
        }

        public static User CurrentValue
        {
            get { return s_Users != null && s_Users.Count > 0 ? s_Users.Peek() : null; }
        }

        public static void Enter(User user)
        {
            (s_Users ?? (s_Users = new Stack<User>())).Push(user);
        }

        public static void Exit()
        {
            if (s_Users != null && s_Users.Count > 0) {
                s_Users.Pop();
            }
        }

        public void Dispose()
        {
            Exit();
        }
    }
}
