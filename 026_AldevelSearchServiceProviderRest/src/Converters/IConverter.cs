namespace Aldevel.SearchServiceProvider.Rest.Converters
{
  /// <summary>
  /// Defines the <see cref="IConverter{TSource,TTarget}"/> abstraction.
  /// </summary>
  /// <typeparam name="TSource">The type to convert from.</typeparam>
  /// <typeparam name="TTarget">The type to convert to.</typeparam>
  public interface IConverter<in TSource, out TTarget>
  {
    #region Methods

    /// <summary>
    /// Converts the specified source.
    /// </summary>
    /// <param name="p_Source">The _ source.</param>
    TTarget Convert(TSource p_Source);

    #endregion
  }
}
