// Stand-in for the host's Sitecore.Exceptions.ReflectionException: a type could not be found or created.
using System;

namespace Sitecore.Exceptions
{
    public class ReflectionException : Exception
    {
        public ReflectionException(string message) : base(message)
        {
        }

        public ReflectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
