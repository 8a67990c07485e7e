using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Processor;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
    /// <summary>
    /// Add the Aldevel fields to the index
    /// </summary>
    public class AddAldevelFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddAldevelFieldsProcessor"/> class.
        /// </summary>
        public AddAldevelFieldsProcessor()
            : this(new AldevelFieldFetcher())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddAldevelFieldsProcessor"/> class.
        /// </summary>
        /// <param name="p_AldevelFieldFetcher">The aldevel field fetcher.</param>
        public AddAldevelFieldsProcessor([NotNull] IFieldFetcher p_AldevelFieldFetcher)
        {
            // The fetcher is kept for the lifetime of the processor, so a null here would only
            // fail later, at Process.
            Precondition.NotNull(p_AldevelFieldFetcher, () => p_AldevelFieldFetcher);

            m_AldevelFieldFetcher = p_AldevelFieldFetcher;
        }

        /// <summary>
        /// Processes the specified <paramref name="p_Args"/>.
        /// </summary>
        /// <param name="p_Args">The args.</param>
        public void Process([NotNull] AldevelIndexingGetFieldsArgs p_Args)
        {
            Precondition.NotNull(p_Args, () => p_Args);

            // Aldevel fields are added only when the index configuration turns them on; otherwise
            // this step leaves the list untouched.
            if (p_Args.IndexConfiguration.IndexAldevelFields)
            {
                // Fields are appended to the shared list in fetcher order; the list does not
                // remove duplicates.
                m_AldevelFieldFetcher.ListFieldInformation().ForEach(p_Args.Fields.Add);
            }
        }

        private readonly IFieldFetcher m_AldevelFieldFetcher;
    }
}
