using Microsoft.VisualStudio.Shell;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace QuavaNex.VisualStudio.CATSCMBase
{
	/// <summary>
	/// The class that defines the tool window pane.  This merely serves to host the user control,
	/// and do any initialization required by Visual Studio.
	/// </summary>
	/// <remarks>
	/// This class must be marked with the [Guid] attribute and derive from ToolWindowPane.
	/// </remarks>
	[Guid("E219041A-042E-4ca8-B8BB-9DACC420D992")]
	public class CatQueueCmdsPane : ToolWindowPane
	{
		private readonly CatQueueCmdControl _control;
		/// <summary>
		/// Initializes a new instance of the QueueCmdsPane class.
		/// </summary>
		public CatQueueCmdsPane():base(null)
		{
			// Set the window title reading it from the resources.
			this.BitmapResourceID = 301;
			this.BitmapIndex = 4;
			this.Caption = CATSCMBase_nls.DSTasksList;
			_control=new CatQueueCmdControl();
		}
		/// <summary>
		/// This property returns the window object which in turn initializes the hosted user control.
		/// </summary>
		/// <value></value>
		public override IWin32Window Window
		{
			get
			{
				return _control;
			}
		}
	}
}
