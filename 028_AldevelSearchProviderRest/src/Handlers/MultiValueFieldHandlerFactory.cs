using Aldevel.Framework.Compatibility;

namespace Aldevel.SearchProvider.Rest.Handlers
{
    /// <summary>
    /// Class responsible for constructing and retrieving the correct multivalue field handler to use based on the configuration.
    /// </summary>
    public class MultiValueFieldHandlerFactory : IMultiValueFieldHandlerFactory
    {
        #region Methods
        public IMultiValueFieldHandler CreateHandler()
        {
            // On-premises support is checked on every call, so the handler follows the current
            // feature configuration; Cloud is the default otherwise.
            if (AldevelForSitecoreFeaturesResolver.Instance.IsOnPremiseEnabled())
            {
                // go with on-premise multivalue field handler.
                return new OnPremisesMultiValueFieldHandler();
            }
            else
            {
                // By default, go with Cloud multivalue field handler.
                return new CloudMultiValueFieldHandler();
            }
        }
        #endregion
    }
}
