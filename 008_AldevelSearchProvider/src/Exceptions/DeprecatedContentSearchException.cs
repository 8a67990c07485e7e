/*
 * Exception with a fixed message saying that the Sitecore Content Search API is no longer
 * supported. Its only constructor takes no arguments and passes that message to the base class.
 */
using Aldevel.Framework.Exceptions;

namespace Aldevel.SearchProvider.Exceptions
{
  public class DeprecatedContentSearchException : AldevelSearchProviderException
  {
    private const string BASE_MESSAGE = "This version of Aldevel for Sitecore no longer supports the Sitecore Content Search API.";

    #region Constructors

    public DeprecatedContentSearchException()
      : base(BASE_MESSAGE)
    {
    }

    #endregion
  }
}
