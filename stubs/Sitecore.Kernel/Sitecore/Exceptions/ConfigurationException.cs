// Stand-in for the host's Sitecore.Exceptions.ConfigurationException: the host config lacks or misstates something.
using System;

namespace Sitecore.Exceptions
{
    public class ConfigurationException : Exception
    {
        public ConfigurationException(string message)
            : base(message)
        {
        }

        public ConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
