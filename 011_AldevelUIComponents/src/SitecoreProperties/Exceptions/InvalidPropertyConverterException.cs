/*
 * Signals that a type given as a property converter matches no converter interface. The message
 * shows the type's full name, or "null".
 */
using Aldevel.Framework.Exceptions;
using System;

namespace Aldevel.UI.Components.SitecoreProperties.Exceptions
{
    /// <summary>
    /// Exception for an invalid Sitecore property converter.
    /// </summary>
    public class InvalidPropertyConverterException : AldevelSearchProviderException
    {
        public InvalidPropertyConverterException(Type p_Type)
            : base(string.Format(@"Expected a property converter type but instead found type ""{0}"".", p_Type == null ? "null" : p_Type.FullName))
        {
        }
    }
}
