/*
 * Runs a DOS command and passes each output and error line to handlers the caller supplies, in
 * place of the base class's own handling.
 */
using System.Diagnostics;

namespace QuavaNex.VisualStudio.CATSCMBase
{
	public class CatExposeDosCommand : CatDosCommand
	{
		private readonly DataReceivedEventHandler _dataDreh;
		private readonly DataReceivedEventHandler _errorDreh;
		/// <summary>
		/// The command comes first here but goes to the base second, after category.
		/// </summary>
		public CatExposeDosCommand(string command, string workingPath,string category, string name,string description,
			DataReceivedEventHandler dataDreh, DataReceivedEventHandler errorDreh):
			base(category,command,description)
		{
			_dataDreh = dataDreh;
			_errorDreh = errorDreh;
			Name = name;
			WorkingPath = workingPath;
		}
		public override void Process_ErrorDataReceived(object sendingprocess, DataReceivedEventArgs outline)
		{
			// With no error handler, error lines are silently dropped.
			if (_errorDreh!=null)
				_errorDreh(sendingprocess, outline);
		}

		public override void Process_OutputDataReceived(object sendingprocess, DataReceivedEventArgs outline)
		{
			// Likewise, a null data handler discards output lines.
			if (_dataDreh != null)
				_dataDreh(sendingprocess, outline);
		}
	}
}
