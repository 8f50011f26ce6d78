using System;
using System.Diagnostics;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using QuavaNex.VisualStudio.CATWSInterop;

namespace QuavaNex.VisualStudio.CATSCMBase
{
	public partial class CatQueueCmdControl : UserControl
	{
		private TreeNode _selectedTreeNode;
		/// <summary>
		/// Constructeur
		/// </summary>
		public CatQueueCmdControl():base()
		{
			InitializeComponent();
			CatToolServices.Instance.QueueTreeView = treeView1;
		}

		private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			_selectedTreeNode=e.Node;
			if (_selectedTreeNode.Level==0) return;
			if (!(treeView1.Nodes.IndexOf(_selectedTreeNode.Parent)==1)) return;
			Debug.WriteLine("history node selected");
			LogTreeNode node = _selectedTreeNode as LogTreeNode;
			if (node!=null&&node.Command!=null)
			{
				CatLogItemDlg dlg = new CatLogItemDlg();
				dlg.SetText(node.Command.Summary);
				dlg.Text = _selectedTreeNode.Text;
			}
		}

		/// <summary>
		/// Traiter le message clic bouton de droite de la souris du composant d'interface.
		/// </summary>
		private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			_selectedTreeNode = e.Node;
			ContextMenuStrip contextMenu = new ContextMenuStrip();
			if (_selectedTreeNode == treeView1.Nodes[1])
			{
				contextMenu.Items.Add(new ToolStripMenuItem(CATSCMBase_nls.Clear, null, OnClearHistory));
				contextMenu.Items.Add(new ToolStripMenuItem(CATSCMBase_nls.DumpHistory, null, OnDumpHistory));
			}
			else
			{
				TreeNode parent = _selectedTreeNode.Parent;
				if (parent == null) return;
				if (parent.Index == 0)
				{
					if (_selectedTreeNode.ImageIndex != 2)
						contextMenu.Items.Add(new ToolStripMenuItem(CATSCMBase_nls.CancelTask, null, OnCancelCmd));
				}
				else
				{
					contextMenu.Items.Add(new ToolStripMenuItem(CATSCMBase_nls.ShowTrace, null, OnOpen));
					LogTreeNode node = _selectedTreeNode as LogTreeNode;
					if (node!=null)
					{
						IDosCommand command = node.Command;
						if (command!=null)
						{
							if (command.EnableRestart)
								contextMenu.Items.Add(new ToolStripMenuItem("Restart", null, OnRestart));

							if (command.Command.StartsWith("mkmk")||command.Command.StartsWith("mklnk"))
								contextMenu.Items.Add(new ToolStripMenuItem(CATSCMBase_nls.ParseResult, null, OnParseCompil));
						}
					}
				}
			}
			// The node's previous menu is freed, unless it is the one being shown
			if (_selectedTreeNode.ContextMenuStrip != null && !_selectedTreeNode.ContextMenuStrip.Visible) _selectedTreeNode.ContextMenuStrip.Dispose();
			_selectedTreeNode.ContextMenuStrip = contextMenu;
		}
		// callback appelée depuis le menu contextuel du noeud Historique > Clear History
		private void OnClearHistory(object sender, System.EventArgs e)
		{
			CatToolServices.Instance.CommandList.Clear(); // Clear History
			if (treeView1 != null)
				treeView1.Nodes[1].Nodes.Clear(); // Clear History
		}

		// callback appelée depuis le menu contextuel du noeud Historique > Dump History
		private static void OnDumpHistory(object sender, EventArgs e)
		{
			var sb = new StringBuilder();
			foreach (IDosCommand cmd in CatToolServices.Instance.CommandList)
				sb.Append(cmd.Summary);
			var dlg=new CatLogItemDlg();
			dlg.SetText(sb.ToString());
		}
		// callback appelée depuis le menu contextuel du noeud Historique > Restart
		private void OnRestart(object sender, EventArgs e)
		{
			LogTreeNode node = _selectedTreeNode as LogTreeNode;
			if (node != null)
			{
				CatDosCommand command = node.Command as CatDosCommand;
				if (command != null)
				{
					CatDosCommand newcommand = command.Clone();
					CatToolServices.Instance.AddInQueueDosCmd(newcommand);
				}
			}
		}
		// callback appelée depuis le menu contextuel du noeud Historique > Parse Result
		private void OnParseCompil(object sender,System.EventArgs e)
		{
			if (_selectedTreeNode == null) return;
			LogTreeNode node = _selectedTreeNode as LogTreeNode;
			if (node!=null)
			{
				string arg = node.Command.Summary;
				CatEventManager.Instance().SendRequestEvent(new CatEventArgs("", "", CATCommands.cmdParseCommand, arg));
			}

		}
		/// <summary>
		/// Bouton de droite Voir - Open : Ouvre une fenêtre listing de la commande exécutée plus tôt pour visualisation ou copie.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnOpen(object sender,System.EventArgs e)
		{
			if (_selectedTreeNode.Level==0) return;
			Debug.WriteLine("history node selected");
			CatLogItemDlg dlg = new CatLogItemDlg();
			LogTreeNode node = _selectedTreeNode as LogTreeNode;
			if (node!=null&&node.Command!=null)
				dlg.SetText(node.Command.Summary);
			dlg.Text = _selectedTreeNode.Text;
		}
		/// <summary>
		/// Menu contextuel traiter l'évènement d'annulation d'une commande en attente de traitement
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCancelCmd(object sender,System.EventArgs e)
		{
			LogTreeNode node = _selectedTreeNode as LogTreeNode;
			if (node != null)
			{
				// On ajoute l'identifiant de la commande à la liste des commandes annulées
				CatToolServices.Instance.CancelList.Add(node.Command.UUId);
				// On change l'affichage de l'icône d'attente par un icône d'annulation
				_selectedTreeNode.ImageIndex = 2;
				_selectedTreeNode.SelectedImageIndex = 2;
			}
		}
	}
}
