/*
 * Search provider exception that passes its message, and optionally an inner exception, straight
 * to its base type.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer.Exceptions
{
  public class TrackingNotEnabledException : AldevelSearchProviderException
  {
    public TrackingNotEnabledException(string p_Message)
      : base(p_Message)
    {
    }

    public TrackingNotEnabledException(string p_Message, Exception p_InnerException)
      : base(p_Message, p_InnerException)
    {
    }
  }
}
