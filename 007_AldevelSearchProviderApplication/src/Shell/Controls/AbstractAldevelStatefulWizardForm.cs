using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.States;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    /// <summary>
    /// Base class for stateful Wizard Form.
    /// </summary>
    /// <typeparam name="TState">The state of the stateful Wizard form.</typeparam>
    public abstract class AbstractAldevelStatefulWizardForm<TState> : AldevelWizardForm
        where TState : IWizardState
    {
        /// <summary>
        /// Shared by all pages: the same instance is handed to every stateful page during
        /// Initialize, so what one page changes, the next page sees.
        /// </summary>
        protected readonly TState CurrentState;

        /// <summary>
        ///     Initializes a new instance of the <see cref="AbstractAldevelStatefulWizardForm{TState}" /> class.
        /// </summary>
        /// <param name="p_SitecoreContext">SitecoreContext instance to call Sitecore context.</param>
        /// <param name="p_CurrentState">The current state of the Stateful wizard form.</param>
        /// <exception cref="ArgumentNullException"><paramref name="p_SitecoreContext"/> or <paramref name="p_CurrentState"/> is <c>null</c>.</exception>
        protected AbstractAldevelStatefulWizardForm(ISitecoreContext p_SitecoreContext, TState p_CurrentState)
            : base(p_SitecoreContext)
        {
            // The state is dereferenced immediately afterwards, so null is rejected before that
            // call.
            Precondition.NotNull(p_CurrentState, () => p_CurrentState);

            CurrentState = p_CurrentState;
            // Binds the state to this form's ServerProperties, which lets the state's values be
            // kept across postbacks by the form.
            CurrentState.SetServerProperties(ServerProperties);
        }

        /// <summary>
        ///     Initializes the object with properties from its ServerProperties collection.
        /// </summary>
        protected override void Initialize()
        {
            // Pages that do not implement the stateful page interface are skipped, so a wizard can
            // mix plain pages with stateful ones.
            GetAllStatefulFormPages().ForEach(page => page.SetCurrentState(CurrentState));
        }

        /// <summary>
        /// Gets the IStatefulWizardFormPage for all registered pages of the stateful wizard form
        /// that implement IStatefulWizardFormPage
        /// </summary>
        /// <returns>An array of stateful wizard form page</returns>
        private IStatefulWizardFormPage<TState>[] GetAllStatefulFormPages()
        {
            // Pages is cast to string IDs, so each entry must be a page ID; a page that is not
            // found or is not stateful becomes null and is filtered out.
            return
                Pages.Cast<string>().Select(GetStatefulFormPage).Where(page => page != null).ToArray();
        }

        /// <summary>
        /// Gets the IStatefulWizardFormPage for the registered page of the stateful wizard form
        /// if the page implements IStatefulWizardFormPage and if the page is not found returns null.
        /// </summary>
        /// <returns>The IStatefulWizardFormPage of the requested page otherwise null</returns>
        private IStatefulWizardFormPage<TState> GetStatefulFormPage(string p_PageId)
        {
            // Returns null, rather than throwing, when the page is missing or has a different page
            // type.
            return GetFormPage(p_PageId) as IStatefulWizardFormPage<TState>;
        }
    }
}
