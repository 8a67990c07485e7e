using System;
using System.Runtime.Serialization;

namespace Aldevel.UI.Exceptions
{
  /// <summary>
  /// <see cref="Exception"/> to throw when a required parameter is missing from the rendering.
  /// </summary>
  [Serializable]
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class MissingParameterException : Exception
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public MissingParameterException()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="p_ParameterName">The name of the missing parameter.</param>
    public MissingParameterException(string p_ParameterName) : this(p_ParameterName, null)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary> 
    /// <param name="p_ParameterName">The name of the missing parameter.</param>
    /// <param name="p_InnerException">The inner exception.</param>
    public MissingParameterException(string p_ParameterName, Exception p_InnerException)
      : base(string.Format("The specified parameter name \"{0}\" is missing. Please make sure the parameter exists in the rendering template.", p_ParameterName), p_InnerException)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="p_Info">The serialization info.</param>
    /// <param name="p_Context">The streaming context.</param>
    protected MissingParameterException(SerializationInfo p_Info, StreamingContext p_Context)
      : base(p_Info, p_Context)
    {
    }
  }
}
