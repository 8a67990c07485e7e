using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.UI.Mvc.Models
{
    /// <summary>
    /// The FieldsResourcesModel class.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FieldsResourcesModel : BaseModel
    {
        #region Fields

        /// <summary>
        /// The logger class.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(
          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Serializer to create a JSON object from <see cref="Field"/>
        /// </summary>
        private ISerializer m_JsonSerializer;

        /// <summary>
        /// Whether or not the initialization has failed.
        /// </summary>
        private bool m_InitializationFailed;

        /// <summary>
        /// Contains a list of all the external fields of the current index, regardless if they are to be transformed for JavaScript or not.
        /// </summary>
        private List<ExternalFieldConfiguration> m_AllExternalFields;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the external fields.
        /// </summary>
        public List<string> ExternalFields
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the AldevelIndex prefix.
        ///    "f" is set when hashing is active.
        /// </summary>
        public string Prefix
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the AldevelIndex suffix.
        /// It is only set when the index name is hashed, in which case it is the hashed source name.
        /// </summary>
        public string Suffix
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FieldsResourcesModel()
            : base()
        {
            //Nothing.
        }

        /// <summary>
        /// Initializes an instance of <see cref="FieldsResourcesModel"/>
        /// </summary>
        /// <param name="p_BaseModelConfiguration">
        ///   Configuration of parameters.
        /// </param>
        public FieldsResourcesModel(BaseModelConfiguration p_BaseModelConfiguration)
            : base(p_BaseModelConfiguration)
        {
            // This constructor always uses its own JsonSerializer, while the configuration-based
            // constructor below takes the serializer that was injected.
            m_JsonSerializer = new JsonSerializer();
            ExternalFields = new List<string>();

            // The index is resolved from the context item, not from the rendering item;
            // InitializeHelpers resolves it from the rendering item instead.
            InitializeModelValues(p_BaseModelConfiguration.SitecoreContext.GetItem().ToIndexable());
        }

        /// <summary>
        /// Initializes an instance of <see cref="FieldsResourcesModel"/>
        /// </summary>
        /// <param name="p_ModelConfiguration">
        ///   Configuration of parameters.
        /// </param>
        public FieldsResourcesModel(FieldsResourcesModelConfiguration p_ModelConfiguration)
            : base(p_ModelConfiguration)
        {
            // The injected serializer is checked before anything else, so a missing one fails here
            // and not later inside GetExternalFieldsAsJson.
            Precondition.NotNull(p_ModelConfiguration.JsonSerializer, () => p_ModelConfiguration.JsonSerializer);

            m_JsonSerializer = p_ModelConfiguration.JsonSerializer;
            ExternalFields = new List<string>();

            InitializeModelValues(p_ModelConfiguration.SitecoreContext.GetItem().ToIndexable());
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the list of external fields as a Json object
        /// </summary>
        /// <returns>
        /// Json representation of the external fields <see cref="string"/>
        /// </returns>
        public string GetExternalFieldsAsJson()
        {
            // Every external field is emitted, both escaped and unescaped ones, each with its
            // ShouldEscape flag. If the index was never found, m_AllExternalFields stays
            // unassigned.
            IEnumerable<object> fields = m_AllExternalFields.Select(field => new { unescapedField = field.FieldName, shouldEscape = field.ShouldEscape });
            return m_JsonSerializer.SerializeToString(fields);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Initializes the helpers.
        /// </summary>
        /// <param name="p_Rendering">
        /// The rendering.
        /// </param>
        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);
            // The serializer is replaced here because the parameterless constructor never sets
            // one.
            m_JsonSerializer = new JsonSerializer();

            // Initialization runs again on every call, so Prefix, Suffix and the field lists
            // reflect the last index that was resolved.
            InitializeModelValues(p_Rendering.Item.ToIndexable());
        }

        /// <summary>
        /// OnValidateModel override to add potential errors during initialization
        /// </summary>
        /// <param name="p_ErrorReport">
        /// List of errors to return.
        /// </param>
        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            base.OnValidateModel(p_ErrorReport);
            // An index lookup failure is only logged during construction; it reaches the editor as
            // an error only through this validation step.
            if (m_InitializationFailed)
            {
                p_ErrorReport.AddError("The initialization failed for the Aldevel Fields Resources component. Please check the Sitecore logs.");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Populates the missing field of the model based on the selected index of the component.
        /// </summary>
        /// <param name="p_Indexable">
        /// The indexable.
        /// </param>
        private void InitializeModelValues(IIndexable p_Indexable)
        {
            // The flag is reset first, so a later successful initialization clears an earlier
            // failure.
            m_InitializationFailed = false;
            var currentIndex = AldevelIndexFetcher.GetAldevelSearchIndex(p_Indexable);
            if (currentIndex != null)
            {
                // The "as" cast yields null for an index that is not an IProviderIndex, and
                // SetPrefixAndSuffixValues then dereferences it.
                SetPrefixAndSuffixValues(currentIndex as Aldevel.SearchProvider.IProviderIndex);
                SetExternalFields(currentIndex);
            }
            else
            {
                m_InitializationFailed = true;
                s_Logger.Error(string.Format("Index not found for indexable {0}, cannot initialize the FieldsResourcesModel.", p_Indexable.Id));
            }            
        }

        /// <summary>
        /// Sets the list of fields that need to be transformed in Javascript from index configuration.
        /// </summary>
        /// <param name="p_CurrentIndex">
        /// Current Aldevel index 
        /// </param>
        private void SetExternalFields(Sitecore.ContentSearch.ISearchIndex p_CurrentIndex)
        {
            // Assigned before the cast, so a field map that is not an IAldevelFieldMap leaves an
            // empty list instead of null. ExternalFields keeps its previous value in that case.
            m_AllExternalFields = new List<ExternalFieldConfiguration>();
            var aldevelFieldMap = p_CurrentIndex.Configuration.FieldMap as IAldevelFieldMap;
            if (aldevelFieldMap != null)
            {
                m_AllExternalFields = aldevelFieldMap.GetExternalFieldConfigurations().ToList();
                // ExternalFields holds only the names that must be escaped. The full set with
                // flags goes through GetExternalFieldsAsJson.
                ExternalFields = m_AllExternalFields.Where(field => field.ShouldEscape).Select(field => field.FieldName).ToList();
            }
        }

        /// <summary>
        /// Sets the AldevelIndex prefix and suffix based on the p_CurrentIndex object passed.
        /// They are only set when the index name is hashed: the prefix is "f"
        /// and the suffix is the hashed source name.
        /// </summary>
        /// <param name="p_CurrentIndex">
        /// Current index
        /// </param>
        private void SetPrefixAndSuffixValues(Aldevel.SearchProvider.IProviderIndex p_CurrentIndex)
        {
            //Only set the prefix and suffix when the index name is hashed.
            var hashedSourceName = p_CurrentIndex.IndexNamesBuilder.BuildHashedSourceName();
            // When the name is not hashed, Prefix and Suffix are left untouched, so they keep
            // whatever values they already had.
            if (!string.IsNullOrEmpty(hashedSourceName))
            {
                Prefix = "f";
                Suffix = hashedSourceName;
            }
        }

        #endregion
    }
}
