/*
 * A content editor text field whose Value getter replaces tokens in the stored text by running a
 * pipeline with the field's item and raw text. The item is loaded from the current database by the
 * ID kept in view state as ItemID. Empty text is returned unchanged. So is text on an item named
 * __Standard Values while the context item is named Content Editor, which leaves raw tokens
 * visible there. The setter stores text as given, so only reads see replaced values.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Controls.Pipelines;
using Sitecore.Shell.Applications.ContentEditor;

namespace Aldevel.UI.Controls.Controls
{
    public class TextWithTokens : Text
    {
        private const string VIEW_STATE_ITEM_ID_KEY = "ItemID";

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ISitecoreContext m_SitecoreContext;

        public TextWithTokens() : this(StaticControlsServiceFetcher.GetService<IPipelineRunnerHandler>(), StaticControlsServiceFetcher.GetService<ISitecoreContext>())
        {
        }

        public TextWithTokens(IPipelineRunnerHandler p_PipelineRunnerHandler, ISitecoreContext p_SitecoreContext)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_SitecoreContext = p_SitecoreContext;
        }

        public string ItemID
        {
            get { return GetViewStateString(VIEW_STATE_ITEM_ID_KEY); }
            set { SetViewStateString(VIEW_STATE_ITEM_ID_KEY, value); }
        }

        public override string Value
        {
            get
            {
                string currentValue = base.Value;
                if (!ShouldReplaceValues(currentValue))
                {
                    return currentValue;
                }
                return GetNewValue(currentValue);
            }
            set { base.Value = value; }
        }

        private bool ShouldReplaceValues(string p_CurrentValue)
        {
            return !string.IsNullOrEmpty(p_CurrentValue) && !IsEditingStandardValueItem();
        }

        private bool IsEditingStandardValueItem()
        {
            // All three checks must hold; with an empty ItemID the pipeline always runs for
            // non-empty text.
            return !string.IsNullOrEmpty(ItemID) && CurrentItemIsStandardValue() && IsInContentEditor();
        }

        private bool CurrentItemIsStandardValue()
        {
            IItem currentItem = GetCurrentItem();
            return currentItem != null && currentItem.Name.EqualsIgnoreCase("__Standard Values");
        }

        private bool IsInContentEditor()
        {
            IItem currentItem = m_SitecoreContext.GetItem();
            // This checks the context item from m_SitecoreContext.GetItem(), not the field's item,
            // by name alone.
            return currentItem != null && currentItem.Name.EqualsIgnoreCase("Content Editor");
        }

        private string GetNewValue(string p_CurrentValue)
        {
            TextWithTokensPipelineArgs args = new TextWithTokensPipelineArgs(GetCurrentItem(), p_CurrentValue);
            // Runs on every read of Value, so each read repeats the item lookup and the pipeline
            // run.
            m_PipelineRunnerHandler.RunPipeline(args);
            return args.Value;
        }

        private IItem GetCurrentItem()
        {
            return m_SitecoreContext.GetCurrentDatabase().GetItem(ItemID);
        }
    }
}
