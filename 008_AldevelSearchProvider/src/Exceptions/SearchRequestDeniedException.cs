/*
 * Exception for a denied search request. It has three constructors (none, a message, or a message
 * with an inner exception), each passing straight through to the base class.
 */
using System;

using Aldevel.Framework.Exceptions;

namespace Aldevel.SearchProvider.Exceptions
{
  public class SearchRequestDeniedException : AldevelSearchProviderException
  {
    #region Constructors

    public SearchRequestDeniedException()
      : base()
    {
    }

    public SearchRequestDeniedException(string p_Message)
      : base(p_Message)
    {
    }
    
    public SearchRequestDeniedException(string p_Message, Exception p_InnerException)
      : base(p_Message, p_InnerException)
    {
    }
    #endregion
  }
}
