using System;

namespace Aldevel.UI.Components.ExperienceEditor.Exceptions
{
  /// <summary>
  /// Class DataSourceNotSetException.
  /// Implements the <see cref="System.Exception" />
  /// </summary>
  /// <seealso cref="System.Exception" />
  public class DataSourceNotSetException : Exception
  {
    /// <summary>
    /// Thrown by OpenEditDataSource when the first selected item does not pass its data source
    /// check.
    /// </summary>
    public DataSourceNotSetException() : base("The component Data Source must be set.")
    {
    }
  }
}
