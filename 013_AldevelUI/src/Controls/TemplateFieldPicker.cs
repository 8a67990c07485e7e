/*
 * Renders a two-step picker in the Sitecore content editor: a drop-down of templates and a
 * drop-down of the fields of the chosen template, whose selection becomes the control's Value. On
 * the first, non-event load, OnLoad builds both lists and, if a Value already exists, finds its
 * template and preselects both lists. Later "event:change" messages from either list reach
 * HandleMessage. A template change reloads the field list and clears the value. A field change
 * copies the field list's value into Value. A pseudo-template entry, CUSTOM_TEMPLATE, lists the
 * computed index fields of the search index for the current item instead of template fields, so
 * Value holds either a field ID or a computed field name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.ComputedFields;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Control = Sitecore.Web.UI.HtmlControls.Control;
using ListItem = Sitecore.Web.UI.HtmlControls.ListItem;

namespace Aldevel.UI.Controls
{
    using Aldevel.Framework.CNL;

    /// <summary>
    /// Composite content-editor control whose stored value is a template field ID or a computed
    /// index field name.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class TemplateFieldPicker : Control
    {
        /// <summary>
        /// Shared logger used for the entering and exiting traces of each method.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Variable holding the value of the source.
        /// </summary>
        private string m_Source;

        /// <summary>
        /// These collaborators are created in the parameterless constructor and are never replaced
        /// afterwards.
        /// </summary>
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ISheerResponse m_SheerResponse;
        private readonly IControlsUtilities m_ControlsUtilities;
        /// <summary>
        /// Sentinel list value that marks the computed-fields entry in the template list;
        /// GetFieldItems and GetTemplateIdForField compare against it.
        /// </summary>
        protected const string CUSTOM_TEMPLATE_VALUE = "CUSTOM_TEMPLATE";

        /// <summary>
        /// Instance of DropDownList holding the available templates to the user.
        /// </summary>
        private DropDownList TemplateList
        {
            get
            {
                // The lookup runs on each access, so it returns null until CreateSubControls has
                // added the list, or if the control found is not a DropDownList.
                return FindControl(GetID("templates")) as DropDownList;
            }
        }

        /// <summary>
        /// Instance of DropDownList holding the available computed fields for the current context indexes.
        /// </summary>
        private DropDownList FieldList
        {
            get
            {
                return FindControl(GetID("fields")) as DropDownList;
            }
        }

        /// <summary>
        /// Localized captions for the list headers and for the computed-fields entry; set once in
        /// the constructor.
        /// </summary>
        protected ILocalizedStringFetcher Labels { get; private set; }
        /// <summary>
        /// When false, the computed-fields entry is not offered, and a Value that names a computed
        /// field is not matched to it.
        /// </summary>
        protected bool IncludeCustomTemplate { get; set; }

        /// <summary>
        /// Caption of the computed-fields entry in the template list; subclasses can override it.
        /// </summary>
        protected virtual string CustomTemplateCaption
        {
            get { return Labels["Computed Fields"]; }
        }

        /// <summary>
        /// Gets the current database instance. Can be null.
        /// </summary>
        protected IDatabaseWrapper CurrentDatabase
        {
            get
            {
                return m_SitecoreContext.GetCurrentDatabase();
            }
        }

        #region Public Members

        /// <summary>
        /// Gets the GUID that identify the item that produced this control.
        /// </summary>
        public string ItemID
		{
			get
			{
				// Kept in view state so the ID set by the editor is still there on later requests;
				// GetSearchContext uses it to choose the index.
				return GetViewStateString("ItemID");
			}

			set
			{
				SetViewStateString("ItemID", value);
			}
		}

        /// <summary>
        /// Gets the language of the item this control.
        /// </summary>
		public string ItemLanguage
		{
			get
			{
				return GetViewStateString("ItemLanguage");
			}

			set
			{
				SetViewStateString("ItemLanguage", value);
			}
		}

        /// <summary>
        /// Gets the value if indicating if the value of this control has been modified.
        /// </summary>
        public bool TrackModified
        {
            get
            {
                // Reads as true when nothing has been stored.
                return GetViewStateBool("TrackModified", true);
            }
            set
            {
                SetViewStateBool("TrackModified", value, true);
            }
        }

        /// <summary>
        /// Gets or sets the selected item value.
        /// </summary>
        public override string Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                // Only a real change marks the control, and the client page is flagged as modified
                // only while a client event is being handled.
                if (value != base.Value)
                {
                    TrackModified = true;
                    if (Sitecore.Context.ClientPage.IsEvent)
                    {
                        Sitecore.Context.ClientPage.Modified = true;
                    }
                }

                base.Value = value;
            }
        }

        /// <summary>
        /// Specifies from where the list of items should be retrieved from.
        /// </summary>
		public string Source
		{
			get
			{
				return StringUtil.GetString(new[] { m_Source });
			}

			set
			{
				string separator;
                // BuildSourcePath may also return a separator parsed from the source; a null
                // separator leaves the current Separator unchanged.
                m_Source = m_ControlsUtilities.BuildSourcePath(value, out separator);
				if (separator != null)
				{
				    Separator = separator;
				}
			}
		}

        /// <summary>
        /// Gets or sets the separator between the fields. By default, if no separator is specified,
        /// a comma will be used ($type=...,$parent=...,$database=...)
        /// If a query is specified as the source, the token $parent is not available.
        /// </summary>
        public string Separator
        {
            get
            {
                // Falls back to a comma and a space when no separator has been stored.
                return GetViewStateString("separator", ", ");
            }

            set
            {
                SetViewStateString("separator", value);
            }
        }

        #endregion

        public TemplateFieldPicker()
        {
            // Activation and the CSS class are set here, before Sheer renders the control.
            Class = "scContentControl";
            Activation = true;
            IncludeCustomTemplate = true;
            // Concrete dependencies are created here rather than passed in, so every instance uses
            // the default labels and context wrappers.
            Labels = LocalizedStringFetcherFactory.GetDefault();
            m_SitecoreContext = new SitecoreContextWrapper();
            m_SheerResponse = new SheerResponseWrapper();
            m_ControlsUtilities = new ControlsUtilities();
        }

        /// <summary>
        /// Raises the load event. Sets up the data source and event handlers for this control.
        /// </summary>
        /// <param name="p_Args">The arguments.</param>
        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering();

            // The sub-controls and their items are built only on the initial request, not while a
            // client event such as a list change is being processed.
            if (!m_SitecoreContext.ClientPage.IsEvent)
            {
                CreateSubControls();
                LoadTemplateList();

                // An existing value needs its template found before either list can be
                // preselected.
                if (!string.IsNullOrEmpty(Value))
                {
                    LoadSubControlsData();
                }
            }

            base.OnLoad(p_Args);

            s_Logger.TraceExiting();
        }

        /// <summary>
        /// Builds two div containers, each holding a caption span and a drop-down. The IDs come
        /// from GetID, so TemplateList and FieldList can find them again.
        /// </summary>
        private void CreateSubControls()
        {
            s_Logger.TraceEntering();

            var templateContainer = new HtmlGenericControl("div");
            Controls.Add(templateContainer);

            var fieldContainer = new HtmlGenericControl("div");
            Controls.Add(fieldContainer);

            var templateHeaderSpan = new HtmlGenericControl("span");
            templateContainer.Controls.Add(templateHeaderSpan);
            templateHeaderSpan.Controls.Add(new Literal(Labels["Select Template"]));

            var templateList = new DropDownList();
            templateContainer.Controls.Add(templateList);
            templateList.ID = GetID("templates");
            templateList.Disabled = Disabled;
            templateList.ItemLanguage = ItemLanguage;
            // Both lists raise the same "event:change"; HandleMessage tells them apart by the
            // source ID.
            templateList.Change = "event:change";

            var fieldHeaderSpan = new HtmlGenericControl("span");
            fieldContainer.Controls.Add(fieldHeaderSpan);
            fieldHeaderSpan.Controls.Add(new Literal(Labels["Select Field"]));

            var fieldList = new DropDownList();
            fieldContainer.Controls.Add(fieldList);
            fieldList.ID = GetID("fields");
            fieldList.Disabled = Disabled;
            fieldList.ItemLanguage = ItemLanguage;
            fieldList.Change = "event:change";

            s_Logger.TraceExiting();
        }

        private void LoadSubControlsData()
        {
            s_Logger.TraceEntering();

            // The order matters: the template must be selected first, then that template's fields
            // loaded, before the field value can match one of the loaded items.
            TemplateList.Value = GetTemplateIdForField(Value);
            LoadFieldList(TemplateList.Value);
            FieldList.Value = Value;

            s_Logger.TraceExiting();
        }

        /// <summary>
        /// Walks up the ancestors of a field item until it finds a template definition item, for
        /// example field → section → template. Returns null if the root is reached without a match.
        /// </summary>
        private IItem FindFirstParentInheritedFromTemplate(IDatabaseWrapper p_Database, IItem p_FieldItem)
        {
            s_Logger.TraceEntering();

            var parentItem = p_Database.GetItem(p_FieldItem.ParentID);
            while (parentItem != null)
            {
                // An ancestor counts as the owning template when its own template is the Sitecore
                // Template template.
                if (parentItem.TemplateID == TemplateIDs.Template.Guid.ToString())
                {
                    break;
                }

                parentItem = p_Database.GetItem(parentItem.ParentID);
            }

            s_Logger.TraceExiting();

            return parentItem;
        }

        /// <summary>
        /// Handles a message from the client.
        /// </summary>
        /// <param name="p_Message">The message.</param>
        public override void HandleMessage(Message p_Message)
        {
            s_Logger.TraceEntering();

            // Only change events are handled here; every message still goes on to the base handler
            // afterwards.
            if (SitecoreUtilities.IsChangeEvent(p_Message))
            {
                string source = SitecoreUtilities.GetEventSource(p_Message);
                if (source == TemplateList.ID)
                {
                    HandleTemplateChanged();
                }
                else if (source == FieldList.ID)
                {
                    // Assigning through the Value setter marks the control as modified when the
                    // field actually changed.
                    Value = FieldList.Value;
                }
            }

            base.HandleMessage(p_Message);

            s_Logger.TraceExiting();
        }

        protected virtual ListItem[] GetTemplateItems()
        {
            s_Logger.TraceEntering();

            IEnumerable<Aldevel.Framework.Templates.ITemplate> templates = new TemplateManagerWrapper().GetTemplates(CurrentDatabase);
            var templateItems = new List<ListItem>(ConvertToListItems(templates));

            // The computed-fields entry is appended after the real templates. LoadTemplateList
            // then sorts everything by caption, so it lands alphabetically among them.
            if (IncludeCustomTemplate)
            {
                var header = new ListItem();
                header.Header = CustomTemplateCaption;
                header.Value = CUSTOM_TEMPLATE_VALUE;
                templateItems.Add(header);
            }

            s_Logger.TraceExiting();

            return templateItems.ToArray();
        }

        /// <summary>
        /// Returns an empty array for a null or empty template ID, so an unselected template
        /// produces an empty field list.
        /// </summary>
        protected ListItem[] GetFieldItems(string p_TemplateId)
        {
            s_Logger.TraceEntering();

            var fieldItems = new List<ListItem>();
            if (!string.IsNullOrEmpty(p_TemplateId))
            {
                // The sentinel value selects computed index fields; any other value is treated as
                // a template ID.
                ListItem[] fields = p_TemplateId == CUSTOM_TEMPLATE_VALUE
                                        ? GetFieldItemsForCustomTemplate()
                                        : GetFieldItemsForTemplate(p_TemplateId);

                fieldItems.AddRange(fields);
            }

            s_Logger.TraceExiting();

            return fieldItems.ToArray();
        }

        protected virtual ListItem[] GetFieldItemsForTemplate(string p_TemplateId)
        {
            s_Logger.TraceEntering();

            Aldevel.Framework.Templates.ITemplate template = new TemplateManagerWrapper().GetTemplate(p_TemplateId, CurrentDatabase);
            // Each field's ID becomes the list value, which is why Value holds a field ID for
            // ordinary templates.
            var fieldItems = ConvertToListItems(template.GetFields(false)).ToArray();

            s_Logger.TraceExiting();

            return fieldItems;
        }

        protected virtual ListItem[] GetFieldItemsForCustomTemplate()
        {
            return GetComputedFields();
        }

        /// <summary>
        /// Resolves the template from the control's current Value and returns a template GUID,
        /// CUSTOM_TEMPLATE, or "" when nothing matches.
        /// </summary>
        protected virtual string GetTemplateIdForField(string p_FieldId)
        {
            s_Logger.TraceEntering();

            var result = "";
            // Value counts as an ordinary field only if it parses as a Sitecore ID; a computed
            // field name such as "_content" skips straight to the computed-field check.
            if (Sitecore.Data.ID.IsID(Value))
            {
                IItem field = CurrentDatabase.GetItem(Value);
                IItem templateItem = field != null ? FindFirstParentInheritedFromTemplate(CurrentDatabase, field) : null;
                if (templateItem != null)
                {
                    // Guid.ToString gives the hyphenated form without braces, e.g. "1a2b3c4d-…".
                    result = templateItem.ID.Guid.ToString();
                }
            }

            // Used only as a fallback: if no template was found, Value is checked against the
            // computed field names, and a match selects the sentinel entry.
            if (string.IsNullOrEmpty(result) && IncludeCustomTemplate
                && GetFieldItems(CUSTOM_TEMPLATE_VALUE).Any(item => item.Value == Value)) // Value refers to computed index field
            {
                result = CUSTOM_TEMPLATE_VALUE;
            }

            s_Logger.TraceExiting();

            return result;
        }

        private void HandleTemplateChanged()
        {
            s_Logger.TraceEntering();

            // An empty selection clears the field list instead of loading it.
            string templateId = TemplateList.Value;
            if (!string.IsNullOrEmpty(templateId))
            {
                LoadFieldList(templateId);
            }
            else
            {
                ClearFieldList();
            }

            // Any previous field choice is dropped, because it belonged to the old template.
            FieldList.Value = "";
            Value = "";
            // The field list is refreshed on the client so the browser shows the new options.
            m_SheerResponse.Refresh(FieldList);

            s_Logger.TraceExiting();
        }

        private void LoadTemplateList()
        {
            s_Logger.TraceEntering();

            ListItem[] templateItems = GetTemplateItems();
            // Items are sorted by caption with ordinal ordering, e.g. "Article", "Computed
            // Fields", "Page".
            TemplateList.SetItems(templateItems.OrderBy(item => item.Header).ToArray());

            s_Logger.TraceExiting();
        }

        private void LoadFieldList(string p_TemplateId)
        {
            s_Logger.TraceEntering();

            ListItem[] fieldItems = GetFieldItems(p_TemplateId);
            FieldList.SetItems(fieldItems.OrderBy(item => item.Header).ToArray());

            s_Logger.TraceExiting();
        }

        private void ClearFieldList()
        {
            s_Logger.TraceEntering();

            FieldList.ClearItems();

            s_Logger.TraceExiting();
        }

        ListItem[] GetComputedFields()
        {
            s_Logger.TraceEntering();

            // Computed fields come from the configuration of the index that the search context for
            // the current item resolves to.
            HashSet<IComputedIndexField> computedIndexFields = GetSearchContext().Index.Configuration.DocumentOptions.ComputedIndexFields;

            s_Logger.TraceExiting();

            // The field name is used as both caption and value, so a computed-field Value is the
            // plain field name.
            return computedIndexFields.Select(item => new ListItem
                              {
                                  Header = item.FieldName,
                                  Value = item.FieldName
                              }).ToArray();
        }

        private IEnumerable<ListItem> ConvertToListItems(IEnumerable<Aldevel.Framework.Templates.ITemplate> p_Templates)
        {
            s_Logger.TraceEntering();

            var itemList = p_Templates.Select(template => new ListItem
                    {
                        Header = template.Name,
                        Value = template.ID
                    }).ToArray();

            s_Logger.TraceExiting();

            return itemList;
        }

        private IEnumerable<ListItem> ConvertToListItems(IEnumerable<ITemplateField> p_Fields)
        {
            s_Logger.TraceEntering();

            var itemList = p_Fields.Select(field => new ListItem
                    {
                        Header = field.Name,
                        Value = field.ID.ToString()
                    }).ToArray();

            s_Logger.TraceExiting();

            return itemList;
        }

        private Sitecore.ContentSearch.IProviderSearchContext GetSearchContext()
        {
            s_Logger.TraceEntering();

            // The item is looked up by ItemID first; if that gives nothing, the Sitecore context
            // item is used. With neither, the method returns null.
            string itemId = ItemID;
            IItem currentItem = null;
            if (!string.IsNullOrEmpty(itemId))
            {
                currentItem = CurrentDatabase.GetItem(itemId);
            }

            if (currentItem == null && Sitecore.Context.Item != null)
            {
                currentItem = new ItemWrapper(Sitecore.Context.Item);
            }

            Sitecore.ContentSearch.IProviderSearchContext searchContext = null;
            if (currentItem != null)
            {
                // The search context is built from the underlying Sitecore item of the wrapper, so
                // index resolution follows that item.
                searchContext = ContentSearchManager.CreateSearchContext(new Sitecore.ContentSearch.SitecoreIndexableItem(currentItem.SitecoreItem));
            }

            s_Logger.TraceExiting();

            return searchContext;
        }

    }
}
