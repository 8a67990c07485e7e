/*
 * A text field whose Value getter resolves tokens in the stored text by running a pipeline with
 * the item identified by ItemID. The raw text is returned unchanged when it is empty, or when a
 * standard values item is being edited in the Content Editor, so tokens there stay editable. The
 * setter always stores the text as given. The default constructor supplies the pipeline runner and
 * context wrapper, and the second constructor accepts replacements.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.PipelineProcessors.ResolveTextWithTokens;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class TextWithTokens : Sitecore.Shell.Applications.ContentEditor.Text
    {
        private const string VIEW_STATE_ITEM_ID_KEY = "ItemID";

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private readonly ISitecoreContext m_SitecoreContext;

        public TextWithTokens()
            : this(new PipelineRunnerHandler(new PipelineRunner()), new SitecoreContextWrapper())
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
			get
			{
                return GetViewStateString(VIEW_STATE_ITEM_ID_KEY);
			}

            set
            {
                SetViewStateString(VIEW_STATE_ITEM_ID_KEY, value);
            }
		}

        /// <summary>
        /// Tokens are resolved on every read of Value. Nothing is cached, so each read runs the
        /// pipeline again.
        /// </summary>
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

            set
            {
                base.Value = value;
            }
        }

        private bool ShouldReplaceValues(string p_CurrentValue)
        {
            return !string.IsNullOrEmpty(p_CurrentValue) && !IsEditingStandardValueItem();
        }

        private bool IsEditingStandardValueItem()
        {
            // All three conditions must hold: an item ID is set, that item is named "__Standard
            // Values", and the context item is named "Content Editor".
            return !string.IsNullOrEmpty(ItemID) && CurrentItemIsStandardValue() && IsInContentEditor();
        }

        private bool CurrentItemIsStandardValue()
        {
            var item = GetCurrentItem();
            // The name comparison ignores case.
            return item != null && item.Name.EqualsIgnoreCase("__Standard Values");
        }

        private bool IsInContentEditor()
        {
            var contextItem = m_SitecoreContext.GetItem();
            return contextItem != null && contextItem.Name.EqualsIgnoreCase("Content Editor");
        }

        private string GetNewValue(string p_CurrentValue)
        {
            TextWithTokensPipelineArgs textWithTokensPipelineArgs = new TextWithTokensPipelineArgs(GetCurrentItem(), p_CurrentValue);
            // The pipeline works on the args object, and the resolved text is read back from its
            // Value after the run.
            m_PipelineRunnerHandler.RunPipeline(textWithTokensPipelineArgs);
            return textWithTokensPipelineArgs.Value;
        }

        private Framework.Items.IItem GetCurrentItem()
        {
            // The item is looked up by ItemID in the current database for each call.
            return m_SitecoreContext.GetCurrentDatabase().GetItem(ItemID);
        }
    }
}
