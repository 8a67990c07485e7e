using Aldevel.Service.Api.Framework.Exceptions;
using System.Net;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  /// <summary>
  ///   Thrown when attempting to configurate a body indexing with an invalid value.
  /// </summary>
  public class InvalidBodyIndexingException : AldevelApiException
  {
    /// <summary>
    ///   The body indexing value that was invalid.
    /// </summary>
    public string BodyIndexingValue { get; private set; }

    /// <summary>
    ///   Creates an exception of type <see cref="InvalidBodyIndexingException" />.
    /// </summary>
    /// <param name="p_BodyIndexingValue">The invalid body indexing value.</param>
    public InvalidBodyIndexingException(string p_BodyIndexingValue)
      : base(HttpStatusCode.PreconditionFailed, "INVALID_BODY_INDEXING", FormatErrorDetail(p_BodyIndexingValue))
    {
      BodyIndexingValue = p_BodyIndexingValue;
    }

    private static string FormatErrorDetail(string p_BodyIndexingValue)
    {
      return $"\"{p_BodyIndexingValue}\" is not a valid body indexing option. Valid options are: {string.Join(", ", DocumentOptionsConfigurationValues.BodyIndexingValues)}";
    }
  }
}
