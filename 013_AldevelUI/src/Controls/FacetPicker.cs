/*
 * A Sitecore Sheer content control that lets an editor pick a facet from a drop-down and keeps the
 * chosen entry as its own Value. On a first, non-event load, OnLoad builds a div that holds a
 * DropDownList, then LoadFacetList fills it with facet items whose one parameter field is neither
 * numerical nor a date type, and preselects the current Value. When that drop-down later raises
 * its change event, HandleMessage copies its value into Value. Both steps find the drop-down again
 * through GetID("facet"), so they depend on the child control that CreateSubControls created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Sitecore;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Control=Sitecore.Web.UI.HtmlControls.Control;
using HtmlControl=System.Web.UI.HtmlControls.HtmlControl;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FacetPicker : Control
    {
        /// <summary>
        /// One logger shared by every instance, named after the declaring type.
        /// </summary>
        protected static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected ISitecoreContext SitecoreContext
        {
            get;
            private set;
        }

        protected ISitecoreHelper SitecoreHelper
        {
            get; 
            private set;
        }

        protected ILocalizedStringFetcher Labels
        {
            get; 
            private set;
        }

        protected IControlsUtilities m_ControlsUtilities;

        protected IFieldHelper m_FieldHelper;

        protected ITemplateManager m_TemplateManager;


        /// <summary>
        /// Looked up through the context wrapper on each access rather than cached.
        /// </summary>
        protected IDatabaseWrapper CurrentDatabase
        {
            get
            {
                return SitecoreContext.GetCurrentDatabase();
            }
        }


        /// <summary>
        /// Kept in view state so the value survives Sheer round trips.
        /// </summary>
        public string ItemID
        {
            get
            {
                return GetViewStateString("ItemID");
            }

            set
            {
                SetViewStateString("ItemID", value);
            }
        }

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
        /// Reads true when nothing has been stored in view state.
        /// </summary>
        public bool TrackModified
        {
            get
            {
                return GetViewStateBool("TrackModified", true);
            }

            set
            {
                SetViewStateBool("TrackModified", value, true);
            }
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Flags are raised only on a real change, so assigning the same value leaves
                // TrackModified and the page's Modified state untouched.
                if (value != base.Value)
                {
                    this.TrackModified = true;

                    // Marking the client page modified only applies while handling a Sheer event.
                    if (Sitecore.Context.ClientPage.IsEvent)
                    {
                        Sitecore.Context.ClientPage.Modified = true;
                    }
                }
                base.Value = value;
            }
        }

        private string m_Source;

        /// <summary>
        /// Held in a plain field rather than view state, and the getter returns an empty string
        /// instead of null.
        /// </summary>
        public string Source
        {
            get
            {
                return StringUtil.GetString(m_Source);
            }
            set
            {
                string newSeparator;

                m_Source = m_ControlsUtilities.BuildSourcePath(value, out newSeparator);

                // A separator found in the source string replaces Separator, and a null one keeps
                // the current setting.
                if (newSeparator != null)
                {
                    Separator = newSeparator;
                }
            }
        }

        public string Separator
        {
            get
            {
                // Defaults to ", " when no separator has been stored.
                return GetViewStateString("separator", ", ");
            }

            set
            {
                SetViewStateString("separator", value);
            }
        }

        /// <summary>
        /// The helpers are built directly here, so every instance starts with its own concrete
        /// dependencies.
        /// </summary>
        public FacetPicker()
        {
            this.Class = "scContentControl";
            this.Activation = true;

            SitecoreHelper = new SitecoreHelper();
            Labels = LocalizedStringFetcherFactory.GetDefault();
            SitecoreContext = new SitecoreContextWrapper();
            m_TemplateManager = new TemplateManagerWrapper();
            m_ControlsUtilities = new ControlsUtilities();
            m_FieldHelper = new FieldHelper();
        }

        public override void HandleMessage(Sitecore.Web.UI.Sheer.Message p_Message)
        {
            Precondition.NotNull(p_Message, () => p_Message);

            s_Logger.TraceEntering("HandleMessage");

            // Only change events raised by the facet drop-down update Value, and every message
            // still goes on to the base handler.
            if ((SitecoreUtilities.IsChangeEvent(p_Message))
                && ((SitecoreUtilities.GetEventSource(p_Message)) == GetFacetDropDownList().ID))
            {
                this.Value = GetFacetDropDownList().Value;
            }

            base.HandleMessage(p_Message);

            s_Logger.TraceExiting("HandleMessage");
        }

        protected DropDownList GetFacetDropDownList()
        {
            // The "as" cast gives null when no child with that ID exists or when that child is not
            // a DropDownList.
            return FindControl(GetID("facet")) as DropDownList;
        }

        protected override void OnLoad(EventArgs p_Args)
        {
            s_Logger.TraceEntering("OnLoad");

            // On Sheer event requests, the sub-controls are not rebuilt and the list is not
            // reloaded.
            if (!SitecoreContext.ClientPage.IsEvent)
            {
                CreateSubControls();

                LoadFacetList();
            }

            base.OnLoad(p_Args);

            s_Logger.TraceExiting("OnLoad");
        }

        protected virtual void LoadFacetList()
        {
            s_Logger.TraceEntering("LoadFacetList");

            // Takes descendants at any depth under the Facets settings folder whose template ID
            // matches, then keeps only those that pass IsString.
            IEnumerable<IItem> stringFacets = CurrentDatabase.
                SelectItems("/sitecore/system/Settings/Buckets/Facets//*[@@Templateid='{5C125B6D-C481-4C24-B5B9-9A23FE396BF0}']").
                Where(item => IsString(item));

            var listItems = new List<ListItem>(ConvertToListItems(stringFacets));

            // Entries are shown sorted by their Header text.
            GetFacetDropDownList().SetItems(listItems.OrderBy(item => item.Header).ToArray());

            // Preselects the stored value so the drop-down shows the current choice.
            GetFacetDropDownList().Value = Value;

            s_Logger.TraceExiting("LoadFacetList");
        }

        protected IEnumerable<ListItem> ConvertToListItems(IEnumerable<IItem> p_Items)
        {
            s_Logger.TraceEntering("ConvertToListItems");

            var result = m_ControlsUtilities.ConvertToListItems(p_Items);

            s_Logger.TraceExiting("ConvertToListItems");

            return result;
        }

        private void CreateSubControls()
        {
            s_Logger.TraceEntering("CreateSubControls");

            HtmlControl facetDiv = new System.Web.UI.HtmlControls.HtmlGenericControl("div");

            Controls.Add(facetDiv);

            var facetDropDownList = new DropDownList();

            facetDiv.Controls.Add(facetDropDownList);

            // The ID comes from GetID so GetFacetDropDownList and HandleMessage can locate this
            // control again.
            facetDropDownList.ID = GetID("facet");

            facetDropDownList.Disabled = this.Disabled;

            facetDropDownList.ItemLanguage = ItemLanguage;

            // A change sends "event:change", which HandleMessage matches against this drop-down's
            // ID.
            facetDropDownList.Change = "event:change";

            s_Logger.TraceExiting("CreateSubControls");
        }

        /// <summary>
        /// Parameters is split on commas with empty entries dropped, and only items naming exactly
        /// one field can pass. For example, "Title" gives one name and is checked, while
        /// "Title,Date" or an empty value gives false. When the field type can't be found, the item
        /// is still treated as a string.
        /// </summary>
        private bool IsString(IItem p_Item)
        {
            bool result = true;

            IEnumerable<string> fieldNames = p_Item.GetFieldValue("Parameters").
                Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (fieldNames.Count() == 1)
            {
                string fieldType = m_FieldHelper.FindFieldTypeByName(CurrentDatabase, fieldNames.First());

                if (!String.IsNullOrEmpty(fieldType))
                {
                    // With a known field type, the item is kept unless that type is numerical or a
                    // date type.
                    result = !m_FieldHelper.IsFieldNumericalType(fieldType) && !m_FieldHelper.IsFieldDateType(fieldType);
                }
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
