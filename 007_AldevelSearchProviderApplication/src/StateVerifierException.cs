/*
 * Exception that carries a message plus a separate, settable Details string for extra text.
 */
using Aldevel.Framework.Exceptions;

namespace Aldevel.SearchProvider.Applications
{
  public class StateVerifierException : AldevelSearchProviderException
  {
    #region Fields

    public string Details { get; set; }

    #endregion

    #region Constructors

    public StateVerifierException(string p_Message, string p_Details) : base(p_Message)
    {
      Details = p_Details;
    }

    #endregion
  }
}
