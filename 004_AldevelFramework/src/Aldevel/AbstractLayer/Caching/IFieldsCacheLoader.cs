namespace Aldevel.AbstractLayer.Caching
{
    /// <summary>
    /// Takes no arguments, so implementations find their data sources themselves.
    /// </summary>
    public interface IFieldsCacheLoader
    {
        /// <summary>
        /// Gather datasource, and populate the Fields Cache
        /// </summary>
        void Initialize();
    }
}
