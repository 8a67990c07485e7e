/*
 * Holds one set of the four collaborators and hands them to each EditDataSourceAction it creates
 * through the internal constructor. This way the actions use these injected services rather than
 * fetching them statically.
 */
namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
    using Aldevel.Framework.CNL;
    using Aldevel.Framework.Utils;

    internal class EditDataSourceActionFactory : IEditDataSourceActionFactory
    {
        private readonly ISheerResponse m_SheerResponse;

        private readonly IDialogUrlResolver m_DialogUrlResolver;

        private readonly IFieldEditorResultParser m_FieldEditorResultParser;

        private readonly ILanguageFactory m_LanguageFactory;
        
        /// <summary>
        /// Every collaborator is checked once here, so Create can pass them on without checking
        /// again.
        /// </summary>
        public EditDataSourceActionFactory(ISheerResponse p_SheerResponse, IDialogUrlResolver p_DialogUrlResolver, IFieldEditorResultParser p_FieldEditorResultParser, ILanguageFactory p_LanguageFactory)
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
        /// Each call returns a new action, but all actions share the same collaborator references.
        /// </summary>
        public EditDataSourceAction Create()
        {
            return new EditDataSourceAction(this.m_SheerResponse, this.m_DialogUrlResolver, this.m_FieldEditorResultParser, this.m_LanguageFactory);
        }
    }
}
