/*
 * Stand-in for Visual Studio, the library's host, which this machine lacks. It answers the
 * services the library asks its service provider for, with just the members the library calls:
 * the DTE (status bar, tool windows, version, debugger processes), the shell (FindToolWindow
 * creates the real DS Tasks list pane once and shows its control in a form), Help2 (records the
 * F1 keywords) and an output window pane for commands (records its text and task items).
 * RealProxy stands for the COM interfaces; a member the library does not call is not answered.
 */
namespace QuavaNex.VisualStudio.StandIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.Text;
    using System.Windows.Forms;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio.Shell.Interop;
    using QuavaNex.VisualStudio.CATSCMBase;

    /// <summary>
    /// Answers the calls made on an interface by name.
    /// </summary>
    internal class Answer : RealProxy
    {
        private readonly Func<string, object[], object> _answer;

        private Answer(Type type, Func<string, object[], object> answer) : base(type)
        {
            _answer = answer;
        }

        internal static T For<T>(Func<string, object[], object> answer)
        {
            return (T)new Answer(typeof(T), answer).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object[] args = call.Args;
            object result = _answer(call.MethodName, args);
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }

        internal static object NotAnswered(string member)
        {
            // Any member that no handler names throws here. Visual Studio's own objects implement
            // every member of their interfaces.
            throw new NotImplementedException("The Visual Studio stand-in does not answer " + member);
        }
    }

    /// <summary>
    /// A task item written to the output pane.
    /// </summary>
    public class TaskItem
    {
        public string Text, Description, File;
        public vsTaskPriority Priority;
        public int Line;
    }

    /// <summary>
    /// The output window pane of the commands.
    /// </summary>
    public class OutputPaneStandIn
    {
        private readonly StringBuilder _text = new StringBuilder();
        private string _selection = "";
        public readonly List<TaskItem> TaskItems = new List<TaskItem>();
        public readonly OutputWindowPane Pane;

        public OutputPaneStandIn()
        {
            TextSelection selection = Answer.For<TextSelection>((member, args) =>
            {
                switch (member)
                {
                    case "StartOfDocument": lock (_text) _selection = ""; return null;
                    case "EndOfDocument": lock (_text) _selection = (bool)args[0] ? _text.ToString() : ""; return null;
                    case "get_Text": return _selection;
                    case "Cancel": _selection = ""; return null;
                    default: return Answer.NotAnswered(member);
                }
            });
            TextDocument document = Answer.For<TextDocument>((member, args) =>
                member == "get_Selection" ? selection : Answer.NotAnswered(member));
            Pane = Answer.For<OutputWindowPane>((member, args) =>
            {
                switch (member)
                {
                    case "OutputString": lock (_text) _text.Append((string)args[0]); return null;
                    case "Clear": lock (_text) _text.Clear(); return null;
                    case "Activate": return null;
                    case "get_TextDocument": return document;
                    // This stub only records the item and ignores the subcategory, icon and force
                    // arguments. Visual Studio also writes the text into the pane when it adds the
                    // Task List item.
                    case "OutputTaskItemString":
                        lock (TaskItems)
                            TaskItems.Add(new TaskItem { Text = (string)args[0], Priority = (vsTaskPriority)args[1], File = (string)args[4], Line = (int)args[5], Description = (string)args[6] });
                        return null;
                    default: return Answer.NotAnswered(member);
                }
            });
        }

        public string Text
        {
            get { lock (_text) return _text.ToString(); }
        }
    }

    /// <summary>
    /// The service provider that Visual Studio hands to the extension's package.
    /// </summary>
    public class VisualStudioHost : IServiceProvider
    {
        public string Version = "17.0";
        public string StatusText = "";
        public readonly List<string> HelpKeywords = new List<string>();
        public readonly List<int> AttachedProcesses = new List<int>();
        public readonly OutputPaneStandIn Output = new OutputPaneStandIn();
        public CatQueueCmdsPane Pane;
        public Form ToolWindowForm;

        private readonly DTE2 _dte;
        private readonly IVsUIShell _shell;
        private readonly Microsoft.VisualStudio.VSHelp80.Help2 _help;

        public VisualStudioHost()
        {
            EnvDTE.StatusBar statusBar = Answer.For<EnvDTE.StatusBar>((member, args) =>
            {
                switch (member)
                {
                    case "get_Text": return StatusText;
                    case "set_Text": StatusText = (string)args[0]; return null;
                    case "Clear": StatusText = ""; return null;
                    default: return Answer.NotAnswered(member);
                }
            });
            Window toolWindow = Answer.For<Window>((member, args) =>
                member == "get_Caption" ? Pane.Caption : Answer.NotAnswered(member));
            Windows windows = Answer.For<Windows>((member, args) =>
                member == "Item" && Pane != null && new Guid((string)args[0]) == typeof(CatQueueCmdsPane).GUID ? toolWindow : Answer.NotAnswered(member));
            Debugger debugger = Answer.For<Debugger>((member, args) =>
                member == "get_LocalProcesses" ? LocalProcesses() : Answer.NotAnswered(member));
            _dte = Answer.For<DTE2>((member, args) =>
            {
                switch (member)
                {
                    case "get_StatusBar": return statusBar;
                    case "get_Windows": return windows;
                    case "get_Version": return Version;
                    case "get_Debugger": return debugger;
                    default: return Answer.NotAnswered(member);
                }
            });
            _shell = Answer.For<IVsUIShell>((member, args) =>
            {
                if (member != "FindToolWindow") return Answer.NotAnswered(member);
                // The find flags in the first argument are ignored, so the first lookup of the
                // pane's GUID creates it even when creation was not asked for.
                if (Pane == null && (Guid)args[1] == typeof(CatQueueCmdsPane).GUID)
                {
                    Pane = new CatQueueCmdsPane();
                    ToolWindowForm = new Form { Text = Pane.Caption, Width = 900, Height = 320 };
                    var control = (Control)Pane.Window;
                    control.Dock = DockStyle.Fill;
                    ToolWindowForm.Controls.Add(control);
                    ToolWindowForm.Show();
                }
                // The frame handed back is always null, where Visual Studio gives the tool
                // window's frame. Once the pane exists the result is 0 for any GUID.
                args[2] = null;
                return Pane != null ? 0 : 1;
            });
            _help = Answer.For<Microsoft.VisualStudio.VSHelp80.Help2>((member, args) =>
            {
                if (member != "DisplayTopicFromF1Keyword") return Answer.NotAnswered(member);
                HelpKeywords.Add((string)args[0]);
                return null;
            });
        }

        private Processes LocalProcesses()
        {
            List<EnvDTE.Process> processes = System.Diagnostics.Process.GetProcesses().Select(p =>
            {
                int id = p.Id;
                return Answer.For<EnvDTE.Process>((member, args) =>
                {
                    switch (member)
                    {
                        case "get_ProcessID": return id;
                        case "Attach": AttachedProcesses.Add(id); return null;
                        default: return Answer.NotAnswered(member);
                    }
                });
            }).ToList();
            return Answer.For<Processes>((member, args) =>
            {
                switch (member)
                {
                    case "GetEnumerator": return processes.GetEnumerator();
                    case "get_Count": return processes.Count;
                    default: return Answer.NotAnswered(member);
                }
            });
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(DTE)) return _dte;
            if (serviceType == typeof(IVsUIShell)) return _shell;
            if (serviceType == typeof(Microsoft.VisualStudio.VSHelp.Help)) return _help;
            return null;
        }
    }
}
