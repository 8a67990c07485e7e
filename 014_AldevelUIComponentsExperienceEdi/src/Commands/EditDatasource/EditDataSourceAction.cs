/*
 * Opens a modal dialog for editing a data source item, then writes the edited field values back to
 * that item when the dialog posts back. Run looks up the item named by the "id" parameter, in the
 * "sourceItemLanguage" language when that parses. If the item is found, the first pass shows the
 * edit dialog and the postback saves any returned result. If it is missing, a missing-data-source
 * dialog is shown instead. The four service fields are not serialized, so they are fetched again
 * after deserialization.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
    using System;
    using System.Runtime.Serialization;

    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Databases;
    using Aldevel.Framework.Items;
    using Aldevel.Framework.Pipelines;
    using Aldevel.Framework.Utils;
    using Aldevel.UI.Components.ExperienceEditor.Dependencies;

    [Serializable]
    public class EditDataSourceAction
    {
        public const string ACTION_METHOD_NAME = "Run";
        /// <summary>
        /// These dependencies are left out of serialization. The parameterless constructor and
        /// SetValuesOnDeserialized both fill them through Initialize.
        /// </summary>
        [NonSerialized]
        private ISheerResponse m_SheerResponse;
        [NonSerialized]
        private IDialogUrlResolver m_DialogUrlResolver;
        [NonSerialized]
        private IFieldEditorResultParser m_FieldEditorResultParser;
        [NonSerialized]
        private ILanguageFactory m_LanguageFactory;
        public static readonly string s_ReferenceIdParameter = "referenceId";
        internal static readonly string s_DataSourceIdParameter = "id";
        internal static readonly string s_SourceItemLanguageParameter = "sourceItemLanguage";

        public EditDataSourceAction()
        {
            this.Initialize();
        }

        /// <summary>
        /// Lets callers supply their own services instead of the statically fetched ones;
        /// Precondition rejects a null for any of them.
        /// </summary>
        internal EditDataSourceAction(ISheerResponse p_SheerResponse, IDialogUrlResolver p_DialogUrlResolver, IFieldEditorResultParser p_FieldEditorResultParser, ILanguageFactory p_LanguageFactory)
        {
            Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
            Precondition.NotNull(p_DialogUrlResolver, () => p_DialogUrlResolver);
            Precondition.NotNull(p_FieldEditorResultParser, () => p_FieldEditorResultParser);
            Precondition.NotNull(p_LanguageFactory, () => p_LanguageFactory);

            this.m_SheerResponse = p_SheerResponse;
            this.m_DialogUrlResolver = p_DialogUrlResolver;
            this.m_FieldEditorResultParser = p_FieldEditorResultParser;
            this.m_LanguageFactory = p_LanguageFactory;
        }

        /// <summary>
        /// Wraps the pipeline arguments so all the logic runs against IClientPipelineArgs.
        /// </summary>
        public void Run(Sitecore.Web.UI.Sheer.ClientPipelineArgs p_Args)
        {
            Precondition.NotNull(p_Args, () => p_Args);

            this.Run(new ClientPipelineArgsWrapper(p_Args));
        }

        public void Run(IClientPipelineArgs p_Args)
        {
            Precondition.NotNull(p_Args, () => p_Args);

            // The language string may be absent or invalid; only a successful TryParse changes the
            // lookup below.
            var sourceItemLanguageString = p_Args.Parameters[s_SourceItemLanguageParameter];
            string datasourceId = p_Args.Parameters[s_DataSourceIdParameter];

            if (!string.IsNullOrEmpty(datasourceId))
            {
                Sitecore.Globalization.Language sourceItemLanguage;
                // If "sourceItemLanguage" parses, the item is fetched in that language; otherwise,
                // for example when it is empty, the database's default GetItem overload is used.
                var datasource = this.m_LanguageFactory.TryParse(sourceItemLanguageString, out sourceItemLanguage) ? p_Args.Database.GetItem(datasourceId, sourceItemLanguage) : p_Args.Database.GetItem(datasourceId);
                if (datasource != null)
                {
                    this.HandleValidDatasource(p_Args, datasource);
                }
                else
                {
                    this.HandleInvalidDatasource(p_Args);
                }
            }
            else
            {
                this.HandleInvalidDatasource(p_Args);
            }
        }

        /// <summary>
        /// Restores the non-serialized services, which would otherwise be null after
        /// deserialization.
        /// </summary>
        [OnDeserialized]
        internal void SetValuesOnDeserialized(StreamingContext p_Context)
        {
            this.Initialize();
        }

        internal void Initialize()
        {
            this.m_SheerResponse = StaticExperienceEditorServiceFetcher.GetService<ISheerResponse>();
            this.m_DialogUrlResolver = StaticExperienceEditorServiceFetcher.GetService<IDialogUrlResolver>();
            this.m_FieldEditorResultParser = StaticExperienceEditorServiceFetcher.GetService<IFieldEditorResultParser>();
            this.m_LanguageFactory = StaticExperienceEditorServiceFetcher.GetService<ILanguageFactory>();
        }

        private void HandleValidDatasource(IClientPipelineArgs p_Args, IItem p_Datasource)
        {
            // The same method runs twice: first to open the dialog, then again on postback. On
            // postback nothing is saved unless the dialog returned a result.
            if (p_Args.IsPostBack)
            {
                if (p_Args.HasResult)
                {
                    this.SaveDatasource(p_Datasource, p_Args.Result);
                }
            }
            else
            {
                // The dialog title and handle name come straight from the pipeline parameters.
                string url = this.m_DialogUrlResolver.GetEditDataSourceDialogUrl(p_Datasource, p_Args.Parameters["title"], p_Args.Parameters["handleName"]);

                // Opens a 720 by 480 modal dialog; WaitForPostBack then suspends the pipeline
                // until the dialog closes.
                this.m_SheerResponse.ShowModalDialog(url, "720", "480", string.Empty, true);
                p_Args.WaitForPostBack();
            }
        }

        private void HandleInvalidDatasource(IClientPipelineArgs p_Args)
        {
            // On postback there is nothing to save, so the pipeline simply ends.
            if (!p_Args.IsPostBack)
            {
                this.m_SheerResponse.ShowModalDialog(this.m_DialogUrlResolver.GetMissingDataSourceDialogUrl(), "720", "480", string.Empty, true);
                p_Args.WaitForPostBack();
            }
        }

        private void SaveDatasource(IItem p_DataSource, string p_ResultHandler)
        {
            // EndEdit sits in finally so the item always leaves edit mode, even if parsing the
            // result or setting a field throws.
            p_DataSource.BeginEdit();

            try
            {
                foreach (var field in this.m_FieldEditorResultParser.Parse(p_ResultHandler))
                {
                    p_DataSource.SetFieldValue(field.FieldID, field.Value);
                }
            }
            finally
            {
                p_DataSource.EndEdit();
            }
        }
    }
}
