using System.Reflection;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors
{
	/// <summary>
	///     Resolve the item uri for Aldevel items.
	/// </summary>
	public class ResolveItemUniqueUriProcessor : IProcessor<AldevelResolveItemUniqueUriArgs>
    {
        #region Private Variables

        /// <summary>
        ///     Logger instance for this class
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        ///     Sitecore Factory.
        /// </summary>
        private readonly ISitecoreFactory m_SitecoreFactory;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        public ResolveItemUniqueUriProcessor() : this(new SitecoreFactoryWrapper())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_SitecoreFactory">The sitecore factory.</param>
        public ResolveItemUniqueUriProcessor(ISitecoreFactory p_SitecoreFactory)
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            m_SitecoreFactory = p_SitecoreFactory;
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Process the call to this processor
        /// </summary>
        /// <param name="p_Args"></param>
        public void Process(AldevelResolveItemUniqueUriArgs p_Args)
        {
            Precondition.NotNull(p_Args, () => p_Args);
            Precondition.NotNull(p_Args.Indexable, "p_Args.Indexable");
            Precondition.NotNull(p_Args.Indexable.Indexable, "p_Args.Indexable.Indexable");
            Precondition.NotNull(p_Args.Indexable.Item, "p_Args.Indexable.Item");
            Precondition.NotNull(p_Args.Indexable.Indexable.Id, "p_Args.Indexable.Indexable.Id");

	        // A URI set by an earlier processor wins; this processor only fills an empty value.
	        if (string.IsNullOrEmpty(p_Args.ResolvedItemUri))
	        {
		        // Itemid and URI represent the id and version of the item that was indexed.
		        IIndexable indexable = p_Args.Indexable.Indexable;
		        // UniqueId is preferred when present. Id, checked non-null above, is the fallback.
		        var itemId = indexable.UniqueId != null ? indexable.UniqueId.Value.ToString() : indexable.Id.Value.ToString();
		        // A null or empty database name falls back to "master".
		        string database = !string.IsNullOrEmpty(p_Args.Indexable.Item.DatabaseName) ? p_Args.Indexable.Item.DatabaseName : "master";

		        IDatabaseWrapper databaseWrapper = m_SitecoreFactory.GetDatabase(database);
		        if (databaseWrapper == null)
		        {
			        // A missing database is an error rather than a fallback, so the item gets no
			        // URI.
			        throw new DatabaseNotFoundException(string.Format("An error occurred while resolving the unique URI for item \"{0}\". Unable to get the database \"{1}\".", p_Args.Indexable.Item.ID, database));
		        }

		        // Specify the version requested to use it in the clickable URI.
		        var id = new AldevelId(itemId, databaseWrapper);
		        // Clearing the version makes the URI name the item as a whole rather than one
		        // version of it.
		        if (!p_Args.TargetSpecificVersion)
		        {
			        id.Version = null;
		        }

		        // This is where our connected to sitecore item is set.
		        string uri = id.ToUri().ToString();
		        if (!p_Args.TargetSpecificVersion)
		        {
			        uri = StringUtilities.EnsureEndsWithSlash(uri) + "*";
		        }

				p_Args.ResolvedItemUri = uri;
	        }
	        else
	        {
				s_Logger.Debug("Another processor has set the \"ResolvedItemUri\" property already. No need to run this processor.");
	        }
        }

        #endregion

    }
}
