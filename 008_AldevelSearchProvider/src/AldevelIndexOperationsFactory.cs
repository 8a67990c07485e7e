using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;
using Aldevel.SearchProvider.Documents;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Implementation of the IAldevelIndexOperationsFactory.
  /// </summary>
  public class AldevelIndexOperationsFactory : IAldevelIndexOperationsFactory
  {
    /// <summary>
    /// Creates a new instance of the <see cref="IAldevelIndexOperations"/> class.
    /// All parameters are automatically provided.
    /// </summary>
    /// <returns>A new instance of the <see cref="IAldevelIndexOperations"/> class.</returns>
    public IAldevelIndexOperations CreateAldevelIndexOperations()
    {
      // Each call builds a fresh operations object with its own pipeline runner and helpers;
      // nothing is shared between calls.
      return new IndexOperations(new PipelineRunnerHandler(new PipelineRunner()), new ReferrerItemsFetcher(new LinkDatabaseWrapper()), new JobUtilities(), new SiteContextFactoryWrapper());
    }
  }
}
