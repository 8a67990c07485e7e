// Stand-in for the host's Sitecore.Web.UI.Sheer.ClientPage: a shell page that records its response, opens a form from its layout
// and handles the messages posted to it, and runs dialog flows, calling the flow again with the dialog's result when Resume is given
// it (the browser's post back).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web;
using Sitecore.Configuration;
using Sitecore.Pipelines;
using Sitecore.Shell.Framework.Commands;
using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web.UI.XmlControls;

namespace Sitecore.Web.UI.Sheer
{
    public class ClientPage : System.Web.UI.Page
    {
        private Pipeline m_Waiting;
        private ClientPipelineArgs m_WaitingArgs;

        public ClientResponse ClientResponse { get; } = new ClientResponse();

        public bool IsEvent { get; set; }

        public bool Modified { get; set; }

        /// <summary>The code beside of the form opened on this page (a dialog or a wizard), made from its layout by Open.</summary>
        public object CodeBeside { get; private set; }

        /// <summary>The query string of the URL the form was opened with.</summary>
        public NameValueCollection QueryString { get; } = new NameValueCollection();

        /// <summary>
        /// Opens the shell control a URL names ("control:Name?key=value", as ShowModalDialog is given it) as this page's form, as
        /// the browser's first request does: the page becomes the context page, the form and its controls are made from the
        /// control's layout (a wizard's pages are its WizardFormPage controls, in order), then they load and pre-render.
        /// </summary>
        public object Open(string url)
        {
            Sitecore.Context.ClientPage = this;
            var parts = url.Split(new[] { '?' }, 2);
            QueryString.Add(HttpUtility.ParseQueryString(parts.Length > 1 ? parts[1] : string.Empty));
            CodeBeside = LayoutReader.Create(parts[0].StartsWith("control:") ? parts[0].Substring(8) : parts[0], this);
            var wizard = CodeBeside as Pages.WizardForm;
            if (wizard != null) {
                wizard.Pages.AddRange(Descendants(this).OfType<WizardFormPage>().Select(page => page.ID));
            }
            IsEvent = false;
            Run(null);
            return CodeBeside;
        }

        /// <summary>
        /// Handles a message the browser page posts back (a button's click, a job's message), as the host's post back does: the
        /// form and its controls load again, then the command registered under the message's name runs (on the context item, with
        /// the message's parameters: "name(key=value,key=value)"), else the form's method of that name (e.g. "Next", "OnOK"), else
        /// each control's HandleMessage; then they pre-render.
        /// </summary>
        public void Dispatch(string message)
        {
            IsEvent = true;
            Run(message);
        }

        private void Run(string message)
        {
            Call(CodeBeside, "OnLoad");
            Walk(this, "OnLoad");
            var parsed = message != null ? Parse(message) : null;
            var command = parsed != null ? CommandManager.GetCommand(parsed.Name) : null;
            if (command != null) {
                var context = Sitecore.Context.Item != null ? new CommandContext(Sitecore.Context.Item) : new CommandContext();
                context.Parameters.Add(parsed.Arguments);
                command.Execute(context);
            }
            else if (parsed != null) {
                var method = CodeBeside?.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(candidate => candidate.Name == parsed.Name);
                if (method != null) {
                    // A handler takes nothing, the message, or a sender and event arguments (OnOK).
                    var count = method.GetParameters().Length;
                    Factory.Call(() => method.Invoke(CodeBeside, count == 0 ? null : count == 1 ? new object[] { parsed } : new object[] { this, EventArgs.Empty }));
                }
                else {
                    // Else each shell control is handed the message; a control acts on the names it knows.
                    foreach (var control in Descendants(this).OfType<HtmlControls.Control>().ToList()) {
                        control.HandleMessage(parsed);
                    }
                }
            }
            // A wizard shows its active page only (with the page control around it); hidden controls don't pre-render, as in ASP.NET.
            var wizard = CodeBeside as Pages.WizardForm;
            foreach (var page in wizard != null ? Descendants(this).OfType<WizardFormPage>().ToList() : new List<WizardFormPage>()) {
                (page.Parent is XmlControl ? page.Parent : page).Visible = page.ID == wizard.Active;
            }
            Walk(this, "OnPreRender");
        }

        // A message's name and the parameters in parentheses after it, e.g. "aldevel:OpenEditDataSource(id={...},title=Box)".
        private static Message Parse(string message)
        {
            var open = message.IndexOf('(');
            var parsed = new Message(open < 0 ? message : message.Substring(0, open));
            foreach (var pair in open < 0 ? new string[0] : message.Substring(open + 1).TrimEnd(')').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
                var parts = pair.Split(new[] { '=' }, 2);
                parsed[parts[0].Trim()] = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            }
            return parsed;
        }

        // Runs a protected lifecycle method (OnLoad, OnPreRender) of a form or a control.
        private static void Call(object target, string methodName)
        {
            var method = target?.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null);
            if (method != null) {
                Factory.Call(() => method.Invoke(target, new object[] { EventArgs.Empty }));
            }
        }

        // Runs it on each control below, a parent before its children (those it has once it ran); OnPreRender on visible ones only.
        private static void Walk(System.Web.UI.Control control, string methodName)
        {
            foreach (var child in control.Controls.Cast<System.Web.UI.Control>().Where(child => child.Visible || methodName == "OnLoad").ToList()) {
                Call(child, methodName);
                Walk(child, methodName);
            }
        }

        private static IEnumerable<System.Web.UI.Control> Descendants(System.Web.UI.Control control)
        {
            foreach (System.Web.UI.Control child in control.Controls) {
                yield return child;
                foreach (var descendant in Descendants(child)) {
                    yield return descendant;
                }
            }
        }

        public Pipeline Start(string pipelineName, ClientPipelineArgs args)
        {
            return Begin(new Pipeline(pipelineName, () => CorePipeline.Run(pipelineName, args)), args);
        }

        public Pipeline Start(object target, string methodName, ClientPipelineArgs args)
        {
            // Of the methods of that name, the one that takes the arguments (e.g. Run(ClientPipelineArgs) beside its other overloads), else one
            // that takes nothing.
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(candidate => candidate.Name == methodName && (candidate.GetParameters().Length == 0 || candidate.GetParameters().Length == 1 && candidate.GetParameters()[0].ParameterType.IsInstanceOfType(args)))
                .OrderByDescending(candidate => candidate.GetParameters().Length).First();
            return Begin(new Pipeline(methodName, () => method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { args })), args);
        }

        public Pipeline Start(object target, string methodName)
        {
            return Start(target, methodName, new ClientPipelineArgs());
        }

        /// <summary>Hands the dialog's result to the flow that waits for it and runs it again as a post back.</summary>
        public void Resume(string result)
        {
            var pipeline = m_Waiting;
            var args = m_WaitingArgs;
            if (pipeline == null) {
                return;
            }
            args.IsPostBack = true;
            args.Result = result;
            Begin(pipeline, args);
        }

        private Pipeline Begin(Pipeline pipeline, ClientPipelineArgs args)
        {
            args.Continue();
            m_Waiting = null;
            pipeline.Run();
            if (args.Suspended) {
                m_Waiting = pipeline;
                m_WaitingArgs = args;
            }
            return pipeline;
        }
    }
}
