using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.UI.Controls.Controls.Helpers;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Controls.Helpers;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.State;
using Aldevel.Framework.Utils;
using Sitecore.Text;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Controls.BaseControls
{
  /// <summary>
  /// Checkbox Multilist is a custom field type that displays a list of checkboxes. It supports multiple selections.
  /// </summary>
  public abstract class CheckboxMultilist : Control
  {
    /// <summary>
    /// Checkbox IDs are this prefix plus the escaped element, run through GetID. CreateSubControls
    /// and HandleMessage must build them the same way, or the lookup finds nothing.
    /// </summary>
    private const string CHECKBOX_IDENTIFIER = "checkbox_";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly ISitecoreEventsUtilities m_SitecoreEventsUtilities;
    private readonly IStateSerializer m_StateSerializer;

    /// <summary>
    /// Returns a set of enumerable strings.
    /// </summary>
    /// <returns>A <see cref="IEnumerable{T}"/> of string.</returns>
    public abstract IEnumerable<string> GetElements();

    /// <summary>
    /// Initializes a new instance of the <see cref="CheckboxMultilist"/> class.
    /// </summary>
    protected CheckboxMultilist()
      : this(StaticControlsServiceFetcher.GetService<ISitecoreContext>(), StaticControlsServiceFetcher.GetService<ISitecoreEventsUtilities>(),
        StaticControlsServiceFetcher.GetService<IStateSerializer>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CheckboxMultilist"/> class.
    /// </summary>
    /// <param name="p_SitecoreContext"></param>
    /// <param name="p_SitecoreEventsUtilities"></param>
    /// <param name="p_StateSerializer"></param>
    protected CheckboxMultilist(ISitecoreContext p_SitecoreContext, ISitecoreEventsUtilities p_SitecoreEventsUtilities, IStateSerializer p_StateSerializer)
    {
      Precondition.NotNull(p_SitecoreContext, () => () => p_SitecoreContext);
      Precondition.NotNull(p_SitecoreEventsUtilities, () => () => p_SitecoreEventsUtilities);
      Precondition.NotNull(p_StateSerializer, () => () => p_StateSerializer);

      Class = ControlsConstants.CONTENT_CONTROL_CSS_CLASS;
      Activation = true;

      m_SitecoreContext = p_SitecoreContext;
      m_SitecoreEventsUtilities = p_SitecoreEventsUtilities;
      m_StateSerializer = p_StateSerializer;
    }

    /// <summary>
    /// Handles Sitecore client messages.
    /// </summary>
    /// <param name="p_Message">The message.</param>
    public override void HandleMessage(Message p_Message)
    {
      // Only change events that have a source rebuild Value. Any other message leaves the saved
      // state as it is.
      if (m_SitecoreEventsUtilities.IsChangeEvent(p_Message) && !string.IsNullOrEmpty(m_SitecoreEventsUtilities.GetEventSource(p_Message)))
      {
        var controlState = new CheckboxMultilistState();

        // The state is rebuilt from scratch from the current elements. A saved selection whose
        // element GetElements no longer returns is dropped at the next change.
        foreach (string element in GetElements())
        {
          // A missing checkbox gives null here, and its element is then saved as unchecked.
          var checkbox = FindControl(GetID(CHECKBOX_IDENTIFIER + ControlIdEscapingHelper.EscapeSpecialChars(element))) as Checkbox;

          if (checkbox != null)
          {
            if (checkbox.Checked)
            {
              controlState.SelectedItems.Add(element);
            }
          }
        }

        // Value holds the state as an XML string, which RestoreControlState reads back on later
        // loads.
        Value = m_StateSerializer.SerializeToXmlString<CheckboxMultilistState>(controlState);
      }
    }

    /// <summary>
    /// Called when the control is loaded.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    protected override void OnLoad(EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnLoad");

      // Sub-controls are built only on non-event requests. During a client event, HandleMessage
      // finds the checkboxes by ID instead.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        CreateSubControls();
      }

      base.OnLoad(p_Args);

      s_Logger.TraceExiting("OnLoad");
    }

    /// <summary>
    /// Creates a child 'div' element and appends its children accordingly (i.e. generates the visual) on server side.
    /// </summary>
    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");

      var container = new HtmlGenericControl("div");
      container.Style.Add("background-color", "white");
      container.Style.Add("padding", "5px");
      container.Style.Add("border", "1px solid #cccccc");
      Controls.Add(container);

      // The state is restored before the loop, so each checkbox starts with its saved checked
      // value.
      CheckboxMultilistState controlState = RestoreControlState();

      foreach (string element in GetElements())
      {
        var containerElement = new HtmlGenericControl("div");
        containerElement.Style.Add("line-height", "20px");
        container.Controls.Add(containerElement);

        string transformedElement = ControlIdEscapingHelper.EscapeSpecialChars(element);

          var checkboxID = GetID(CHECKBOX_IDENTIFIER + ControlIdEscapingHelper.EscapeSpecialChars(element));

        var checkbox = new Checkbox();
          containerElement.Controls.Add(checkbox);
        checkbox.ID = checkboxID;
        // Each toggle raises a change event. HandleMessage then reserializes every checked box,
        // not only the one toggled.
        checkbox.Change = "event:change";
        // The saved state holds raw element strings, not escaped ones, so the match uses the raw
        // element.
        checkbox.Checked = controlState.SelectedItems.Contains(element);

        var label = new Label
                      {
                        Header = element, For = checkboxID
                      };
        containerElement.Controls.Add(label);
        label.ID = GetID("label_" + transformedElement);
        label.Style.Add("vertical-align", "top");
      }

      s_Logger.TraceExiting("CreateSubControls");
    }

    /// <summary>
    /// Restores the state of the control.
    /// </summary>
    /// <returns>The saved state of the control. If state not found, returns a state object with default values.</returns>
    private CheckboxMultilistState RestoreControlState()
    {
      try
      {
        // A null result or any exception falls back to an empty state. Bad XML then shows every
        // box unchecked instead of failing the load.
        return m_StateSerializer.DeserializeFromXmlString<CheckboxMultilistState>(Value) ?? new CheckboxMultilistState();
      }
      catch (Exception ex)
      {
        s_Logger.Error("State of the Checkbox Multilist is invalid. It will use the default state instead.", ex);
        return new CheckboxMultilistState();
      }
    }
  }
}
