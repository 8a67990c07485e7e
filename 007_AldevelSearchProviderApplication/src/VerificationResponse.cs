/*
 * Immutable result of one verification test, holding its status, message, optional error details
 * and component name. One constructor overload omits the details. Another builds a placeholder
 * with status None and either a loading or an undefined message. Derived properties give a CSS
 * class for each status and a search string that joins the name and message.
 */
using System;
using System.Text.RegularExpressions;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Applications
{
  public class VerificationResponse
  {
    #region Properties

    public VerificationResponseStatus Status { get; private set; }

    public string Message { get; private set; }

    public string ErrorDetails { get; private set; }

    public string ComponentName { get; private set; }

    /// <summary>
    /// Removes apostrophes, parentheses and colons. For example, component "Index" with message
    /// "Can't connect: (timeout)" gives "Index - Cant connect timeout".
    /// </summary>
    public string SearchContent
    {
      get
      {
        return Regex.Replace(string.Format("{0} - {1}", ComponentName, Message), @"['():]", "");
      }
    }

    public string StyleClass
    {
      get
      {
        // None, and any other value, falls back to the undefined class.
        switch (Status)
        {
          case VerificationResponseStatus.Success:
            return SUCCESS_STYLE_CLASS;
          case VerificationResponseStatus.Failure:
            return FAILURE_STYLE_CLASS;
          case VerificationResponseStatus.Warning:
            return WARNING_STYLE_CLASS;
          default:
            return UNDEFINED_STYLE_CLASS;
        }
      }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Placeholder with no error details; p_IsLoading chooses between the loading and undefined
    /// messages.
    /// </summary>
    public VerificationResponse(string p_ComponentName, bool p_IsLoading)
    {
      Precondition.NotEmpty(p_ComponentName, () => p_ComponentName);

      ComponentName = p_ComponentName;
      Status = VerificationResponseStatus.None;
      Message = p_IsLoading ? LOADING_MESSAGE : UNDEFINED_MESSAGE;
    }

    public VerificationResponse(VerificationResponseStatus p_Status, string p_Message, string p_ComponentName)
      : this(p_Status, p_Message, null, p_ComponentName)
    {
    }

    public VerificationResponse(VerificationResponseStatus p_Status, string p_Message, string p_ErrorDetails, string p_ComponentName)
    {
      // The message may be empty but not null, and the component name must be non-empty. Error
      // details may be null.
      Precondition.NotNull(p_Message, () => p_Message);
      Precondition.NotEmpty(p_ComponentName, () => p_ComponentName);

      Status = p_Status;
      Message = p_Message;
      ErrorDetails = p_ErrorDetails;
      ComponentName = p_ComponentName;
    }

    #endregion

    #region Constants

    #region Private
    private const string UNDEFINED_STYLE_CLASS = "status-undefined";
    private const string LOADING_MESSAGE = "Loading, please wait.";
    private const string UNDEFINED_MESSAGE = "Undefined";
    #endregion

    #region Public
    public const string FAILURE_STYLE_CLASS = "status-failure";
    public const string SUCCESS_STYLE_CLASS = "status-success";
    public const string WARNING_STYLE_CLASS = "status-warning";
    #endregion

    #endregion
  }
}
