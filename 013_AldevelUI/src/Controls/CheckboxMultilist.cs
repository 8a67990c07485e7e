/*
 * Implements an abstract multi-select field control whose subclasses supply the option strings
 * through GetElements. On the first, non-event load it builds a bordered div holding one checkbox
 * and label per element, ticking each one found in the state deserialized from Value. On change
 * events it rebuilds the state by looking up each element's checkbox and writes the serialized XML
 * back to Value. Both paths derive checkbox IDs from the same escaped element text, so GetElements
 * must return the same strings on both requests for selections to be kept.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.State;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.Sheer;
using Control = Sitecore.Web.UI.HtmlControls.Control;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public abstract class CheckboxMultilist : Control
  {
    /// <summary>
    /// Prefix combined with the escaped element text and passed to GetID to form each checkbox ID,
    /// both when building and when reading.
    /// </summary>
    private const string CHECKBOX_IDENTIFIER = "checkbox_";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISitecoreContext m_SitecoreContext;

    protected CheckboxMultilist()
    {
      Class = "scContentControl";
      Activation = true;

      m_SitecoreContext = new SitecoreContextWrapper();
    }

    public abstract IEnumerable<string> GetElements();

    public override void HandleMessage(Message p_Message)
    {
      // Only change events with a non-empty source are handled; other messages leave Value
      // untouched.
      if (SitecoreUtilities.IsChangeEvent(p_Message) && !String.IsNullOrEmpty(SitecoreUtilities.GetEventSource(p_Message)))
      {
        // A fresh state is built from the current checkboxes rather than edited, so unchecked
        // elements simply drop out of the selection.
        var controlState = new CheckboxMultilistState();
        foreach (var element in GetElements())
        {
          var checkBox = FindControl(GetID(CHECKBOX_IDENTIFIER + ControlIdEscapingHelper.EscapeSpecialChars(element))) as Checkbox;
          // An element with no matching checkbox, for example one added since the controls were
          // built, is skipped rather than failing.
          if (checkBox != null && checkBox.Checked)
          {
            controlState.SelectedItems.Add(element);
          }
        }

        Value = StateSerializer.SerializeToXmlString(controlState);
      }
    }
    protected override void OnLoad(EventArgs p_Args)
    {
      s_Logger.TraceEntering("OnLoad");

      // Subcontrols are created only on the initial request, not on event requests.
      if (!m_SitecoreContext.ClientPage.IsEvent)
      {
        // Create framework's subcontrols
        CreateSubControls();
      }

      base.OnLoad(p_Args);

      s_Logger.TraceExiting("OnLoad");
    }

    private void CreateSubControls()
    {
      s_Logger.TraceEntering("CreateSubControls");

      var containerDiv = new HtmlGenericControl("div");
      containerDiv.Style.Add("background-color", "white");
      containerDiv.Style.Add("padding", "5px");
      containerDiv.Style.Add("border", "1px solid #cccccc");
      Controls.Add(containerDiv);

      // State is read before the loop so each checkbox's initial Checked value reflects the stored
      // selection.
      var state = RestoreControlState();
      foreach (var element in GetElements())
      {
        var elementDiv = new HtmlGenericControl("div");
        elementDiv.Style.Add("line-height", "20px");
        containerDiv.Controls.Add(elementDiv);

        var identifier = ControlIdEscapingHelper.EscapeSpecialChars(element);
        var checkboxId = GetID(CHECKBOX_IDENTIFIER + identifier);
        var checkbox = new Checkbox
                       {
                         ID = checkboxId,
                         Change = "event:change",
                         Checked = state.SelectedItems.Contains(element)
                       };
        elementDiv.Controls.Add(checkbox);

        // The label shares the escaped identifier with the checkbox and targets its ID through
        // For.
        var label = new Label
                    {
                      ID = GetID("label_" + identifier), 
                      Header = element,
                      For = checkboxId
                    };

        label.Style.Add("vertical-align", "top");
        elementDiv.Controls.Add(label);
      }

      s_Logger.TraceExiting("CreateSubControls");
    }

    private CheckboxMultilistState RestoreControlState()
    {
      try
      {
        // A null deserialization result becomes an empty state, and any exception is logged and
        // also yields an empty state, so invalid stored XML shows every box unchecked instead of
        // stopping the control from rendering.
        return StateSerializer.DeserializeFromXmlString<CheckboxMultilistState>(Value) ??
               new CheckboxMultilistState();
      }
      catch (Exception ex)
      {
        s_Logger.Error("State of the Checkbox Multilist is invalid. It will use the default state instead.", ex);
        return new CheckboxMultilistState();
      }
    }
  }
}
