namespace Aldevel.UI.Controls.Validators.Validation
{
  /// <summary>
  /// The outcome of an item validation: its severity and the message shown to the editor.
  /// </summary>
  public class ValidationResult
  {
    public enum Severity
    {
      Valid,
      Warning,
      FatalError
    }

    public Severity Level { get; set; }

    public string Message { get; set; }
  }
}
