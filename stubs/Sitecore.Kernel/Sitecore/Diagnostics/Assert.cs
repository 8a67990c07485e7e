// Stand-in for the host's Sitecore.Diagnostics.Assert: argument and state checks that throw when they fail.
using System;

namespace Sitecore.Diagnostics
{
    /// <summary>
    /// Throws ArgumentNullException or ArgumentException for bad arguments,
    /// InvalidOperationException for failed state checks and UnauthorizedAccessException when
    /// access is denied; IsNotNull with a format builds its message only when the check fails.
    /// </summary>
    public static class Assert
    {
        public static void ArgumentNotNull(object argument, string argumentName)
        {
            if (argument == null) {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentNotNullOrEmpty(string argument, string argumentName)
        {
            ArgumentNotNull(argument, argumentName);
            if (argument.Length == 0) {
                throw new ArgumentException("Empty strings are not allowed.", argumentName);
            }
        }

        public static void IsNotNull(object value, string message)
        {
            if (value == null) {
                throw new InvalidOperationException(message);
            }
        }

        public static void IsNotNull(object value, string format, params object[] args)
        {
            if (value == null) {
                throw new InvalidOperationException(string.Format(format, args));
            }
        }

        public static void IsNotNullOrEmpty(string value, string message)
        {
            if (string.IsNullOrEmpty(value)) {
                throw new InvalidOperationException(message);
            }
        }

        public static void HasAccess(bool accessAllowed, string message)
        {
            if (!accessAllowed) {
                throw new UnauthorizedAccessException(message);
            }
        }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition) {
                throw new InvalidOperationException(message);
            }
        }
    }
}
