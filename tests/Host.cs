using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuavaNex.VisualStudio.StandIn;

using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    /// <summary>
    /// Does the host's part for the tests: points the library at the command interpreter
    /// stand-in and gives each test its own folders.
    /// </summary>
    internal static class Host
    {
        internal static readonly string Stubs = FindStubs();

        internal static string TckInitializer => Path.Combine(Stubs, "tck_init.bat");

        private static VisualStudioHost _visualStudio;

        /// <summary>
        /// The Visual Studio stand-in, handed to the library once as the package does.
        /// </summary>
        internal static VisualStudioHost VisualStudio
        {
            get
            {
                if (_visualStudio == null)
                {
                    _visualStudio = new VisualStudioHost();
                    CatToolServices.Instance.Initialize(_visualStudio);
                }
                return _visualStudio;
            }
        }

        /// <summary>
        /// The tool window's control, opened through the stand-in shell.
        /// </summary>
        internal static CatQueueCmdControl ToolWindow
        {
            get
            {
                VisualStudioHost vs = VisualStudio;
                Assert.NotNull(CatToolServices.Instance.QueueCmdWnd);
                return (CatQueueCmdControl)vs.Pane.Window;
            }
        }

        /// <summary>
        /// Lets the window handle its messages until the condition holds.
        /// </summary>
        internal static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static TreeNode Node(int list, IDosCommand cmd)
        {
            return ToolWindow.treeView1.Nodes[list].Nodes.Cast<TreeNode>().FirstOrDefault(n => (string)n.Tag == cmd.UUId);
        }

        /// <summary>
        /// Right-clicks a node of the tool window and clicks an item of its menu.
        /// </summary>
        internal static void Menu(TreeNode node, string item)
        {
            Mouse("treeView1_NodeMouseClick", node);
            node.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
        }

        internal static void Mouse(string handler, TreeNode node)
        {
            typeof(CatQueueCmdControl).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ToolWindow, new object[] { ToolWindow.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0) });
        }

        /// <summary>
        /// The text of the last trace dialog opened.
        /// </summary>
        internal static string LastTrace()
        {
            CatLogItemDlg dlg = Application.OpenForms.OfType<CatLogItemDlg>().Last();
            string text = dlg.Controls.OfType<RichTextBox>().Single().Text;
            dlg.Close();
            return text;
        }

        static Host()
        {
            CatToolServices.Instance.PsiInit.FileName = Path.Combine(Stubs, "cmd");
        }

        private static string FindStubs()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "cmd")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }

        internal static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Sets up the tools environment of a level as the extension's package does: the tools
        /// initializer, the level's profile, and the build environment from it.
        /// </summary>
        internal static CatToolServices Profile(string level)
        {
            CatToolServices services = CatToolServices.Instance;
            services.CurrentWorkspacePath = NewFolder();
            services.TckInit(TckInitializer, false);
            services.TckProfile(level);
            services.afterChangeDictionary = services.OverWriteEnvironment(services.ActualEnvironmentString);
            return services;
        }
    }
}
