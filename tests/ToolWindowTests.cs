using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuavaNex.VisualStudio.CATWSInterop;
using QuavaNex.VisualStudio.StandIn;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class ToolWindowTests
    {
        private static CatDosCommand Queue(string line)
        {
            var cmd = new CatDosCommand("CMD", line, "Run " + line) { OutputPane = Host.VisualStudio.Output.Pane, EnableRestart = true };
            CatToolServices.Instance.AddInQueueDosCmd(cmd);
            return cmd;
        }

        /// <summary>
        /// Blocks until the command's node appears under the history root and returns that node.
        /// </summary>
        private static TreeNode Finished(IDosCommand cmd)
        {
            TreeNode node = null;
            Host.WaitFor(() => (node = Host.Node(1, cmd)) != null);
            return node;
        }

        [Fact]
        public void ToolWindowOpensThroughTheShellWithItsTwoLists()
        {
            CatQueueCmdControl control = Host.ToolWindow;

            Assert.Equal("DS Tasks list", Host.VisualStudio.Pane.Caption);
            Assert.Equal("DS Tasks list", CatToolServices.Instance.QueueCmdWnd.Caption);
            Assert.Equal(new[] { "To do task.", "History" }, control.treeView1.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The tree's image list holds five icons; the tests below check indices 1, 2 and 3.
            Assert.Equal(5, control.treeView1.ImageList.Images.Count);
            Assert.True(Host.VisualStudio.ToolWindowForm.Visible);
        }

        [Fact]
        public void FailedCommandRunNowMovesToHistoryWithErrorIconAndShowsItsTrace()
        {
            Host.Profile("ACT_V6R2014");
            // Log dialogs left open by earlier tests are closed, so the Any() check below only
            // sees the dialog opened by this run.
            foreach (CatLogItemDlg dlg in Application.OpenForms.OfType<CatLogItemDlg>().ToList()) dlg.Close();
            var cmd = new CatDosCommand("TEST", "ls /no/such/folder", "List nothing");

            // ExecuteDosCommand runs at once and returns the nonzero exit code of the failing
            // listing.
            Assert.NotEqual(0, CatToolServices.Instance.ExecuteDosCommand(cmd));

            TreeNode node = null;
            // The wait needs both the history node and the trace dialog, because they appear
            // separately.
            Host.WaitFor(() => (node = Host.Node(1, cmd)) != null && Application.OpenForms.OfType<CatLogItemDlg>().Any());
            Assert.Null(Host.Node(0, cmd));
            Assert.Equal(2, node.ImageIndex);
            Assert.Equal(cmd.Summary.Trim(), Host.LastTrace().Trim());
        }

        [Fact]
        public void QueuedCommandRunsOnTheTimerAndLandsInHistoryWithItsOutput()
        {
            Host.Profile("ACT_V6R2014");
            CatDosCommand cmd = Queue("seq 3 5");
            // Right after queueing, before the timer has run it, the command sits under the
            // pending root.
            Assert.NotNull(Host.Node(0, cmd));

            TreeNode done = Finished(cmd);
            Assert.Null(Host.Node(0, cmd));
            // A finished history node's text ends with the elapsed time in " seconds ".
            Assert.EndsWith(" seconds ", done.Text);
            Assert.Equal(3, done.ImageIndex);
            // Carriage returns are removed so the check passes whether the output lines end in
            // CRLF or LF.
            Assert.Contains("3\n4\n5", cmd.Summary.Replace("\r", ""));

            var lines = new List<string>();
            // The handler may run away from the test thread, so it locks the list; events with
            // null Data are skipped.
            var exposed = new CatExposeDosCommand("echo exposed line", Host.NewFolder(), "CAT", "Expose", "Expose a line",
                (s, e) => { lock (lines) if (e.Data != null) lines.Add(e.Data); }, null);
            CatToolServices.Instance.AddInQueueDosCmd(exposed);
            // An exposed command's history text carries its category in parentheses.
            Assert.Contains("( Expose )", Finished(exposed).Text);
            Assert.Contains("exposed line", lines);
        }

        [Fact]
        public void CancelDropsAQueuedCommandAndKillsARunningOne()
        {
            Host.Profile("ACT_V6R2014");
            CatDosCommand running = Queue("sleep 30");
            CatDosCommand queued = Queue("echo never");
            // Waiting for the running icon ensures the first command has started while the second
            // is still pending, so each cancel hits a different state.
            Host.WaitFor(() => Host.Node(0, running).ImageIndex == 1);

            Host.Menu(Host.Node(0, queued), "Cancel the current task");
            Host.Menu(Host.Node(0, running), "Cancel the current task");

            Stopwatch watch = Stopwatch.StartNew();
            // The 30-second sleep must be killed well before it would end and must not show the
            // success icon.
            Assert.NotEqual(3, Finished(running).ImageIndex);
            Assert.True(watch.Elapsed.TotalSeconds < 15);
            Assert.StartsWith("sleep 30", Host.LastTrace());
            Host.WaitFor(() => Host.Node(0, queued) == null);

            // Running a later command proves the queue still advances, and the cancelled command
            // never ran: it has no history node and its trace lacks its output.
            CatDosCommand after = Queue("echo after");
            Finished(after);
            Assert.Null(Host.Node(1, queued));
            Assert.DoesNotContain("never", queued.Trace.ToString());
        }

        [Fact]
        public void HistoryMenuShowsRestartsClearsAndDumps()
        {
            Host.Profile("ACT_V6R2014");
            CatDosCommand cmd = Queue("echo first run");
            TreeNode node = Finished(cmd);

            Host.Menu(node, "Display trace");
            Assert.Equal(cmd.Summary.Trim(), Host.LastTrace().Trim());
            // Host.Mouse calls the named tree handler; a double click shows the same trace as the
            // menu entry.
            Host.Mouse("treeView1_NodeMouseDoubleClick", node);
            Assert.Contains("first run", Host.LastTrace());

            Host.Menu(node, "Restart");
            TreeNode restarted = null;
            // Restart inserts a new node first under history, so the wait ends when the first
            // child is no longer the original node.
            Host.WaitFor(() => (restarted = Host.ToolWindow.treeView1.Nodes[1].Nodes[0]) != node);
            IDosCommand clone = ((LogTreeNode)restarted).Command;
            // The restarted clone gets a new UUId but produces the same output.
            Assert.NotEqual(cmd.UUId, clone.UUId);
            Assert.Contains("first run", clone.Summary);

            Host.Menu(Host.ToolWindow.treeView1.Nodes[1], "Dump History");
            string dump = Host.LastTrace();
            // The dump must contain the trimmed summary of every command that has one.
            Assert.All(CatToolServices.Instance.CommandList.Where(c => c.Summary != null), c => Assert.Contains(c.Summary.Trim(), dump));

            // Clear empties both the history tree and the service's CommandList.
            Host.Menu(Host.ToolWindow.treeView1.Nodes[1], "Clear");
            Assert.Empty(Host.ToolWindow.treeView1.Nodes[1].Nodes);
            Assert.Empty(CatToolServices.Instance.CommandList);
        }

        [Fact]
        public void ParseResultSendsTheSummaryAndItsLinesBecomeTaskItems()
        {
            CatToolServices services = Host.Profile("ACT_V6R2014");
            string tools = Host.NewFolder();
            // The script prints one mkmk error line and one compiler warning line.
            File.WriteAllText(Path.Combine(tools, "mkmk"),
                "#!/bin/sh\nprintf '%s\\n' '# mkmk-ERROR: [Fw/src/a.cpp]: line 12 : unresolved symbol' 'c:\\ws\\fw\\src\\b.cpp(34) : warning C4100: unused'\n");
            Process.Start("chmod", "+x " + Path.Combine(tools, "mkmk")).WaitForExit();
            // Prepending the folder with ':' to the PATH used for queued commands makes "mkmk"
            // resolve to this script.
            services.afterChangeDictionary["PATH"] = tools + ":" + services.afterChangeDictionary["PATH"];
            OutputPaneStandIn pane = Host.VisualStudio.Output;
            pane.TaskItems.Clear();
            int errors = 0;
            string request = null;
            // The handler stores the request text and feeds each of its lines to ParseCompilLine,
            // which adds task items to the same pane and counts errors.
            System.EventHandler<CatEventArgs> parse = (s, e) =>
            {
                request = e.Argument;
                var target = new CatDosCommand("MK", "parse", "Parse") { OutputPane = pane.Pane };
                foreach (string line in e.Argument.Split('\n')) CatToolServices.ParseCompilLine(line, ref errors, target);
            };
            CatEventManager.Instance().RequestEvent += parse;
            try
            {
                CatDosCommand cmd = Queue("mkmk");
                // The history node's "Error" menu entry raises RequestEvent with the command's
                // summary as its argument.
                Host.Menu(Finished(cmd), "Error");
                Assert.Equal(cmd.Summary, request);
            }
            finally
            {
                // The handler is removed in finally because CatEventManager.Instance() is shared
                // by all tests.
                CatEventManager.Instance().RequestEvent -= parse;
            }

            // Only the error line is counted; the request text is the failure message, so a
            // mismatch shows what was parsed.
            Assert.True(errors == 1, request);
            Assert.Equal(2, pane.TaskItems.Count);
            Assert.Equal(EnvDTE.vsTaskPriority.vsTaskPriorityHigh, pane.TaskItems[0].Priority);
            Assert.Equal("[Fw/src/a.cpp]", pane.TaskItems[0].File);
            Assert.Equal(12, pane.TaskItems[0].Line);
            Assert.Equal(EnvDTE.vsTaskPriority.vsTaskPriorityMedium, pane.TaskItems[1].Priority);
            Assert.Equal(@"c:\ws\fw\src\b.cpp", pane.TaskItems[1].File);
            Assert.Equal(34, pane.TaskItems[1].Line);
        }
    }
}
