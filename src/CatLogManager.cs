/*
 * Keeps a Visual Studio tool window's tree view in step with external commands, and writes
 * exception reports to a local log file. The tree view has two root nodes: the to-do list at index
 * 0 and the history at index 1. A command node is inserted at the top of the to-do list, marked as
 * running by its icon, then removed and replaced by a new history node that shows the elapsed time
 * and a success or error icon; the node's Tag, the command's UUId, matches nodes across these
 * steps. Calls from other threads are posted with BeginInvoke through delegate fields that
 * InitQueueWindow sets up, and the lazy property getters trigger it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using QuavaNex.VisualStudio.CATWSInterop;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace QuavaNex.VisualStudio.CATSCMBase
{
    /// <summary>
    /// This class handles all infrastructures required to display one Catia command in the 
    /// main log panel.
    /// </summary>
    public class CatLogManager
    {
        /// <summary>
        /// Each delegate type matches one UI-thread helper below, so that helper can be passed to
        /// Control.BeginInvoke with typed arguments.
        /// </summary>
        private delegate void AddNodeInTodoListUi(System.Windows. Forms.TreeNode treeNode);

        private delegate void MoveToRun(System.Windows.Forms.TreeNode treeNode);

        private delegate void AddHistoryNode(System.Windows.Forms.TreeNode treeNode, Boolean displayError);

        private delegate void AddHNode(System.Windows.Forms.TreeNode treeNode, System.Windows.Forms.TreeNode childTreeNode);

        private delegate void RemoveToDoNode(System.Windows.Forms.TreeNode treeNode);

        private delegate void RemoveToDoNodeByTag(string nodeTag);

        private EnvDTE.Window _queueCmdWnd;

        private System.Windows.Forms.TreeView _queueTreeView;

        /// <summary>
        /// These delegate fields stay null until InitQueueWindow has found the tool window, and the
        /// BeginInvoke paths depend on them being set.
        /// </summary>
        private AddNodeInTodoListUi _delegateAddInTodo;

        private MoveToRun _delegateMoveToRun;

        private AddHistoryNode _delegateAddHistoryNode;

        private AddHNode _delegateAddHNode;

        private RemoveToDoNode _delegateRemoveToDoNode;

        private RemoveToDoNodeByTag _delegateRemoveToDoNodeByTag;

        /// <summary>
        /// Enable log display
        /// </summary>
        public EnvDTE.Window QueueCmdWnd
        {
            get
            {
                // The window is looked up on first access; if the lookup fails, later accesses try
                // again.
                if (_queueCmdWnd == null)
                    InitQueueWindow();
                return _queueCmdWnd;
            }
        }

        /// <summary>
        /// This path is static and chosen once, so every report from the process goes to the same
        /// file.
        /// </summary>
        private static string _logFileName;

        public System.Windows.Forms.TreeView QueueTreeView
        {
            get
            {
                // Initialisation is triggered here, but it does not assign the tree view; that
                // comes only through the setter.
                if (_queueCmdWnd == null)
                    InitQueueWindow();
                return _queueTreeView;
            }
            set { _queueTreeView = value; }
        }

        /// <summary>
        /// Add a node in the log list view
        /// </summary>
        public void AddNodeInToDoList2(IDosCommand c)
        {
            if (c == null)
                throw new ArgumentNullException("c");

            // The layout needs exactly two root nodes (to-do and history), so any other shape is
            // silently ignored.
            if (QueueTreeView == null || QueueTreeView.Nodes.Count != 2)
                return;

            // Node text gets the local short time appended, for example "Build[14:05]"; the Tag
            // set next is the key the later steps match on.
            var tn = new LogTreeNode(c.CommandDescription + "[" + DateTime.Now.ToShortTimeString() + "]", c.UUId);
            tn.Tag = c.UUId;
            CatToolServices.Instance.RegisterCommand(c);
            if (!QueueTreeView.InvokeRequired)
                _AddNodeInTODOListUI(tn);
            else
                QueueTreeView.BeginInvoke(_delegateAddInTodo, tn);
        }

        /// <summary>
        /// Enlarge the treeview to add the new node in addition.
        /// This method is called in the UI thread context to avoid
        /// an exception if the user is quitting Catia at the same time.
        /// as the whole CAT tool are closed and the QUI too.
        /// </summary>
        private void _AddNodeInTODOListUI(System.Windows.Forms.TreeNode tn)
        {
            // Index 0 puts the newest command at the top of the to-do branch.
            QueueTreeView.Nodes[0].Nodes.Insert(0, tn);
            QueueTreeView.Nodes[0].ExpandAll();
        }

        /// <summary>
        /// Move the command node from the todo list to the running part in case of synchronous command.
        /// </summary>
        public void StartSyncCommand(CatDosCommand c)
        {
            if (QueueTreeView == null)
                return;
            // A linear scan by Tag; only the first match is marked, because of the break.
            var todo = QueueTreeView.Nodes[0];
            foreach (System.Windows.Forms.TreeNode tn in todo.Nodes)
            {
                if ((string)tn.Tag == c.UUId)
                {
                    if (!QueueTreeView.InvokeRequired)
                        MoveToRunInUI(tn);
                    else
                        QueueTreeView.BeginInvoke(_delegateMoveToRun, tn);
                    break;
                }
            }
        }
 
        private void MoveToRunInUI(System.Windows.Forms.TreeNode tn)
        {
            if (tn == null)
                return;

            // Display the icon in the Run folder.
            tn.ImageIndex = 1;
            tn.SelectedImageIndex = 1;
        }

        /// <summary>
        /// Remove the command node from the Running list and move the command to the history list.
        /// </summary>
        private void AddNodeInHistoryListUi(System.Windows.Forms.TreeNode tn, Boolean b)
        {
            if (QueueTreeView == null)
                return;

            var historyNode = QueueTreeView.Nodes[1];

            if (historyNode == null)
                return;
   			try
   			{
                  // This method may already run on the UI thread through BeginInvoke, so the check
                  // usually takes the direct branch.
                  if( !QueueTreeView.InvokeRequired )
                _AddHNodeUI(historyNode, tn );
                  else
                QueueTreeView.BeginInvoke(_delegateAddHNode, historyNode, tn );

                // When errors are to be shown, a CatLogItemDlg is built with the command's summary
                // (only for a LogTreeNode that has a command) and titled with the node text.
                if( b )
                {
                   var d = new CatLogItemDlg();
                  	var ltn = tn as LogTreeNode;
                  	if( ltn != null && ltn.Command != null )
                   d.SetText(ltn.Command.Summary);
                  	d.Text = tn.Text;
            }
           				}
   			catch( Exception )
   			{
   			}
        }

        private void _AddHNodeUI(System.Windows.Forms.TreeNode tn, System.Windows.Forms.TreeNode tnfils)
        {
			if( tn == null || tnfils == null )
				return;
            tn.Nodes.Insert(0, tnfils);
            // History is capped at 40 entries; since new nodes go in at the top, the oldest one at
            // the bottom is dropped.
            if (tn.Nodes.Count > 40)
                tn.LastNode.Remove();
            tn.ExpandAll();
           
        }

        /// <summary>
        /// Create a PC command
        /// </summary>
        private static System.Windows.Forms.TreeNode CreateHistoryNode(IDosCommand c)
        {
            if (c == null)
                throw new ArgumentNullException("c");

            // Initialization

            var se = c.SpentElapseTime; // le temps effectif
            var sbElpTim = new StringBuilder();
            // With debug mode on, the raw command line is shown in place of its description.
            sbElpTim.Append(CatToolServices.DebugMode > 0 ? c.Command : c.CommandDescription);
            sbElpTim.Append(" ( ");
            sbElpTim.Append(c.CommandName);
            sbElpTim.Append(" ) - ");
            // Elapsed time is divided by 1000 and printed with at most one decimal, for example
            // 1234 gives "1.2 seconds".
            sbElpTim.Append(String.Format("{0:0.#}", se / 1000.0) + " seconds ");

            // The icon starts at 3 for exit code 0 and 2 otherwise; the checks that follow
            // override it in order, so the last match wins.
            var tn = new LogTreeNode(sbElpTim.ToString(), c.UUId) {ImageIndex = (c.ExitCode == 0) ? 3 : 2};

            CatToolServices.Instance.RegisterCommand(c);

            if (c.Command.StartsWith("Explorer"))
                tn.ImageIndex = 3;

            System.Diagnostics.Trace.WriteLine("cmd:" + c.Command + "\t result:" + c.ExitCode);

            // The comparison is on the lowercased command, including a leading space.
            if (c.Command.ToLower().StartsWith(" mkodtjobs"))
                tn.ImageIndex = 3;

            // A command starting with "mk" (but not "mkrun") gets the error icon when its error
            // output holds anything other than spaces, even with exit code 0.
            if (c.Command.ToLower().StartsWith("mk") &&
                    !c.Command.ToLower().StartsWith("mkrun") &&
                     c.ErrorOutput.Trim(' ').Length > 0)
                        tn.ImageIndex = 2;
            if (c.Command.StartsWith("mkCheckSource") && c.ErrorOutput.Length > 1)
                tn.ImageIndex = 2;
            if ((c.Command.StartsWith("mkscc")) && c.ErrorOutput.Length > 1)
                tn.ImageIndex = 2;
            if ((c.Command.StartsWith("mkGet")) && c.ErrorOutput.Length > 1)
                tn.ImageIndex = 2;

            tn.SelectedImageIndex = tn.ImageIndex;
            tn.Tag = c.UUId;
            return tn;
        }

        private static void RemoveToDoNodeUi(System.Windows.Forms.TreeNode tn)
        {
            if (tn != null)
                tn.Remove();
        }

        private static void RemoveToDoNodeByTagUi(string nodeTag)
        {
            if (string.IsNullOrEmpty(nodeTag))
                return;

            // This static helper reads the tree view from CatToolServices rather than from this
            // instance.
            var todo = CatToolServices.Instance.QueueTreeView != null ? CatToolServices.Instance.QueueTreeView.Nodes[0] : null;

            if (todo == null || todo.Nodes.Count < 1)
                return;

            foreach (System.Windows.Forms.TreeNode tn in todo.Nodes)
            {
                if (tn == null)
                    continue;
                // Removes only the first node whose Tag equals the given UUId.
                if (nodeTag == (string)tn.Tag)
                {
                    tn.Remove();
                    break;
                }
            }
        }

        /// <summary>
        /// Move the node command from the todo list to the history list.
        /// </summary>
        public void TransferToHistoryList2(IDosCommand c)
        {
            if (QueueTreeView == null)
                return;

            var todo = QueueTreeView.Nodes[0];
            if (todo == null || todo.Nodes.Count < 1)
                return;
            foreach (System.Windows.Forms.TreeNode tn in todo.Nodes)
            {
                if (tn != null && (c.UUId == (string)tn.Tag))
                {
                    // Off the UI thread, the removal is posted by UUId rather than by node
                    // reference, and the node is looked up again on the UI thread.
                    if (!QueueTreeView.InvokeRequired)
                        RemoveToDoNodeUi(tn);
                    else
                        QueueTreeView.BeginInvoke(_delegateRemoveToDoNodeByTag, c.UUId);
                }
            }

            // The error flag is settled by rules in sequence, each overriding the last: non-zero
            // exit shows, non-empty Errtrace shows, Explorer, adl_chk and "mk" commands hide,
            // mkGetPreq with non-zero exit shows again, and SilentError always hides.
            var displayErr = true;
            if (c.ExitCode == 0)
            {
                displayErr = false;
                System.Diagnostics.Debug.WriteLine("\trc=0");
            }

            var err = c.Errtrace.Trim();
            if (!string.IsNullOrEmpty(err))
            {
                displayErr = true;
                System.Diagnostics.Debug.WriteLine("\t error detected [" + err + "]");
            }

            if (c.Command.Contains("Explorer") || c.Command.Contains("adl_chk") || c.Command.StartsWith("mk"))
                displayErr = false;

            if (c.Command.StartsWith("mkGetPreq") && c.ExitCode != 0)
                displayErr = true;

            if (c.SilentError)
                displayErr = false;

            // The history node is a new node built from the command, not the removed to-do node.
            var tn2 = CreateHistoryNode(c);

            if (!QueueTreeView.InvokeRequired)
                AddNodeInHistoryListUi(tn2, displayErr);
            else
                QueueTreeView.BeginInvoke(_delegateAddHistoryNode, tn2, displayErr);
        }

        /// <summary>
        /// Initialize objects to enable log displays
        /// </summary>
        private void InitQueueWindow()
        {
            var sp = CatToolServices.Instance.ServiceProvider;
            if (sp == null)
                return;

            var applicationObject = (DTE2)sp.GetService(typeof(DTE));
            if (applicationObject == null)
                return;

            // Check if the tool window is already created
            var uiShell = (IVsUIShell)sp.GetService(typeof(IVsUIShell));

            IVsWindowFrame pWindowFrame;
            var toolGuid = new Guid("E219041A-042E-4ca8-B8BB-9DACC420D992");
            // FTW_fForceCreate creates the tool window if it does not exist yet; the same GUID is
            // then used as the key in the DTE Windows collection.
            var hr = uiShell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fForceCreate,
                                            ref toolGuid, out pWindowFrame);
            if (hr != VSConstants.S_OK || applicationObject.Windows == null)
                return;
            _queueCmdWnd = applicationObject.Windows.Item("{E219041A-042E-4ca8-B8BB-9DACC420D992}");

            _delegateAddInTodo = _AddNodeInTODOListUI;
            _delegateMoveToRun = MoveToRunInUI;
            _delegateAddHistoryNode = AddNodeInHistoryListUi;
            _delegateAddHNode = _AddHNodeUI;
            _delegateRemoveToDoNode = RemoveToDoNodeUi;
            _delegateRemoveToDoNodeByTag = RemoveToDoNodeByTagUi;
        }

        /// <summary>
        /// Stack traces already reported; each distinct trace is written only once per process.
        /// </summary>
        private static readonly List<string> StackList = new List<string>();

        public static void SendMail(Exception except, string supInfo)
        {
            var debugMode = CatToolServices.Instance.GetEnvValue("IDE_DEBUG");

            // Mode rules: internal users default to "1" and keep any value set; for others, an
            // empty IDE_DEBUG gives "2" (no report) and any other value becomes "1".
            if (CatLicenseManager.IsInternal())
            {
                if (string.IsNullOrEmpty(debugMode))
                    debugMode = "1";
            }
            else
                debugMode =string.IsNullOrEmpty(debugMode)? "2": "1";

            if ("2".Equals(debugMode))
                return;

            if (except == null)
                return;

            var exceptStackTrace = except.StackTrace;
            if (StackList.Contains(exceptStackTrace))
                return;
            StackList.Add(exceptStackTrace);
            var toolAssembly = Assembly.GetExecutingAssembly();
            var version = toolAssembly.GetName().Version;

            var v1 = version.Major * 100 + version.Minor;
            var v2 = version.Build;
            var v3 = version.Revision / 10f;

            var vcustomer = "R" + v1 + " Drop "+v3+" (VS" + v2 + ")";

            var toolName = toolAssembly.ManifestModule + " " + vcustomer;

            StreamWriter stream = null;
            // Mode "0", and any value other than "1", leaves the stream null, so the method
            // returns without writing.
            if (debugMode.Equals("0"))
            {
            }
            else if (debugMode.Equals("1"))
            {
                var dirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuavaNex");
                if (Directory.Exists(dirPath) == false)
                    Directory.CreateDirectory(dirPath);
                // The name carries the minute of the first report, for example
                // "log202401_15_09_30", and is reused afterwards.
                if (_logFileName == null)
                    _logFileName = Path.Combine(dirPath, "log" + DateTime.Now.ToString("yyyyMM_dd_HH_mm"));
                if (File.Exists(_logFileName))
                    stream = File.AppendText(_logFileName);
                else
                {
                    // The header line is written only when the file is first created.
                    stream = File.CreateText(_logFileName);
                    stream.WriteLine("Custo_VS_" + vcustomer);
                }
            }

            if (stream == null)
                return;

            stream.WriteLine("Code version : {0}\r\n", toolName);

            var os = Environment.OSVersion;
            var v = os.Version;
            stream.WriteLine("Operating System: {0} ({1})",
                             os.VersionString, v);

            var appl = Assembly.GetEntryAssembly();

            if (appl != null)
            {
                var info = appl.GetName();
                var ver = info.Version;
                stream.WriteLine("Application: {0}, Version {1}",
                                 info.Name, ver);
            }
            else
                stream.WriteLine("Cmd: {0}",
                    Environment.CommandLine);

            stream.WriteLine("{0}SOURCE:{0}{1}\r\n", "\r\n===========================================================\r\n",
                             except.Source);

            stream.WriteLine("{0}ERROR MSG:{0}{1}\r\n", "\r\n===========================================================\r\n",
                             except.Message);
            stream.WriteLine("{0}CALL STACK:{0}{1}\r\n\r\n", "\r\n===========================================================\r\n",
                             except.StackTrace);

            stream.WriteLine("\r\n===========================================================\r\n");

            // The current stack trace, not the exception's, is written frame by frame, indented
            // one more space for each deeper frame.
            var st = new StackTrace(true);
            var str = " ";
            for (var i = 0; i < st.FrameCount; i++)
            {
                var sf = st.GetFrame(i);
                var s = sf.GetFileName();
                stream.WriteLine();
                stream.WriteLine(str + " {0} / {1} : {2}",
                                 Path.GetFileName(s), sf.GetMethod(), sf.GetFileLineNumber());
                str += " ";
            }

            if (!string.IsNullOrEmpty(supInfo))
                stream.WriteLine("Info:" + supInfo);

            try
            {
                var sb = new StringBuilder();
                var i = 0;
                foreach (var c in CatToolServices.Instance.CommandList )
                {
                    sb.Append(c.Summary );
                    // The post-increment check breaks after the sixth summary (i = 5 > 4), so at
                    // most six commands are listed.
                    if (i++ > 4)
                        break;
                }

                stream.WriteLine("HISTORY:\r\n{0}\r\n===========================================================",sb);
            }
            catch (Exception)
            {
            }

            stream.Close();
        }
    }
}
