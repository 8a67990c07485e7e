namespace Aldevel.UI.Controls.Validators.Validation
{
  /// <summary>
  /// Defines a factory of <see cref="ValidationResult"/>.
  /// </summary>
  public interface IValidationResultFactory
  {
    /// <summary>
    /// Creates a <see cref="ValidationResult"/> with the given <paramref name="p_Message"/> as a warning.
    /// </summary>
    /// <param name="p_Message">The message.</param>
    ValidationResult CreateWarning(string p_Message);

    /// <summary>
    /// Creates a <see cref="ValidationResult"/> with the given <paramref name="p_ErrorMessage"/> as a fatal error.
    /// </summary>
    /// <param name="p_ErrorMessage">The error message.</param>
    ValidationResult CreateFatalError(string p_ErrorMessage);

    /// <summary>
    /// Creates a <see cref="ValidationResult"/> with no error information at all.
    /// </summary>
    ValidationResult CreateValid();
  }
}
