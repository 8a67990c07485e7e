using System;
using System.Runtime.Serialization;

namespace Aldevel.UI.Core.Exceptions
{
    /// <summary>
    /// Exception to indicate that a specific parameter is missing.
    /// </summary>
    public class MissingParameterException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the MissingParameterException class.
        /// </summary>
        public MissingParameterException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MissingParameterException class with a specified parameter name.
        /// </summary>
        /// <param name="p_ParameterName">The name of the missing parameter.</param>
        public MissingParameterException(string p_ParameterName)
            : this(p_ParameterName, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MissingParameterException class with a specified parameter name and inner exception.
        /// </summary>
        /// <param name="p_ParameterName">The name of the missing parameter.</param>
        /// <param name="p_InnerException">The exception that triggered this exception.</param>
        public MissingParameterException(string p_ParameterName, Exception p_InnerException)
            : base(string.Format("The specified parameter name \"{0}\" is missing. Please make sure the parameter exists in the rendering template.", p_ParameterName), p_InnerException)
        {
        }
        /// <summary>
        /// Initializes a new instance of the MissingParameterException class with serialized data.
        /// </summary>
        /// <param name="p_Info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="p_Context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected MissingParameterException(SerializationInfo p_Info, StreamingContext p_Context)
            : base(p_Info, p_Context)
        {
        }
    }
}
