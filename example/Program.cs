/*
 * The start: does the part of the extension's package, with the Visual Studio stand-in as its
 * host. It hands the stand-in to the library, points the command runner at the command
 * interpreter stand-in, sets up the tools environment, opens the DS Tasks list, answers the Parse
 * result requests and queues each command-line argument as a command.
 */
namespace QuavaNex.VisualStudio.Example
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using QuavaNex.VisualStudio.CATSCMBase;
    using QuavaNex.VisualStudio.CATWSInterop;
    using QuavaNex.VisualStudio.StandIn;

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs");
            var visualStudio = new VisualStudioHost();
            CatToolServices services = CatToolServices.Instance;
            services.Initialize(visualStudio);
            services.PsiInit.FileName = Path.GetFullPath(Path.Combine(stubs, "cmd"));
            services.CurrentWorkspacePath = Environment.CurrentDirectory;

            // The tools environment, and the build environment handed on from it.
            services.TckInit(Path.GetFullPath(Path.Combine(stubs, "tck_init.bat")), false);
            services.afterChangeDictionary = services.OverWriteEnvironment(services.ActualEnvironmentString);

            // Open the tool window through the shell.
            if (services.QueueCmdWnd == null) return;

            CatEventManager.Instance().RequestEvent += (sender, e) =>
            {
                if (e.Command != CATCommands.cmdParseCommand) return;
                int errors = 0;
                int first = visualStudio.Output.TaskItems.Count;
                var target = new CatDosCommand("MK", "parse", "Parse result") { OutputPane = visualStudio.Output.Pane };
                foreach (string line in e.Argument.Split('\n'))
                    CatToolServices.ParseCompilLine(line.TrimEnd('\r'), ref errors, target);
                for (int i = first; i < visualStudio.Output.TaskItems.Count; i++)
                {
                    TaskItem item = visualStudio.Output.TaskItems[i];
                    Console.WriteLine("{0} {1}({2}): {3}", item.Priority, item.File, item.Line, item.Description);
                }
                Console.WriteLine("{0} error(s)", errors);
            };

            foreach (string line in args)
                services.AddInQueueDosCmd(new CatDosCommand("CMD", line, line) { OutputPane = visualStudio.Output.Pane, EnableRestart = true });

            Application.Run(visualStudio.ToolWindowForm);
        }
    }
}
