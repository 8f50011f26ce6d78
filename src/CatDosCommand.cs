using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace QuavaNex.VisualStudio.CATSCMBase
{
    /// <summary>
    /// Command which are processed by the DOS process system
    /// </summary>
    public partial class CatDosCommand : IDosCommand
    {

        #region Implementation
        /// <summary>
        /// Category of the command
        /// </summary>
		public string Category
		{
			get { return _category; }
			set { _category = value; }
		}

        /// <summary>
        /// The DOS commande to be executed.
        /// </summary>
		public string Cmd
		{
			get { return _cmd; }
			set { _cmd = value; }
		}

        /// <summary>
        /// Description of the command.
        /// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

        /// <summary>
        /// The command will be register in the log system.
        /// </summary>
		public bool RegisterTrace
		{
			get { return _registerTrace; }
			set { _registerTrace = value; }
		}

        /// <summary>
        /// Synchronous or asynchronous mode.
        /// </summary>
		public bool IsModal
		{
			get { return _bModal; }
			set { _bModal = value; }
		}

        /// <summary>
        /// Error trace returned by the DOS command.
        /// </summary>
		public string Errtrace
		{
			get { return _errtrace; }
			set { _errtrace = value; }
		}

        /// <summary>
        /// Trace returned by the DOS command.
        /// </summary>
		public StringBuilder Trace
		{
			get { return _traceBuilder; }
			set { _traceBuilder = value; }
		}

        /// <summary>
        /// Working path of the command
        /// </summary>
		public string WorkingPath
		{
			get { return _workingPath; }
			set { _workingPath = value; }
		}

        /// <summary>
        /// When the command is finished can be restart ?
        /// </summary>
        public bool CanBeRestarted
        {
            get { return _CanBeRestarted; }
            set { _CanBeRestarted = value; }
        }

        #endregion

        #region Interface ICatDosCommand implementation
        /// <summary>
        /// Constructor
        /// </summary>
        public CatDosCommand(string category, string cmd, string description)
        {
            _registerTrace = true;
            _bModal = false;
            _errtrace = string.Empty;

            _traceBuilder = new StringBuilder();
            _workingPath = string.Empty;
            _CanBeRestarted = false;

            Category = category;
            Cmd = cmd;
            Description = description;
            _ExecEnvironment = cmdEnvironment.buildtime;
            CanBeKilled = true;
        }

        /// <summary>
        /// Clone the instance and create a new one.
        /// </summary>
        public virtual CatDosCommand Clone()
        {
            var newCmd = new CatDosCommand(Category, Cmd, Description)
                         {
                             RegisterTrace = RegisterTrace,
                             IsModal = IsModal,
                             WorkingPath = WorkingPath,
                             CanBeRestarted = CanBeRestarted,
                             _ExecEnvironment = _ExecEnvironment,
                             SilentError = SilentError,
                             UUId=null,
                             ErrorListPvd = this.ErrorListPvd,
                             OutputPane = this.OutputPane
                         };

            return newCmd;
        }

        /// <summary>
        /// Name of the command. If name is not defined the default will be the Category
        /// </summary>
		protected string Name
		{
			get { return string.IsNullOrEmpty(_name) ? Category : _name; }
			set { _name = value; }
		}

        /// <summary>
        /// Name of the command
        /// </summary>
		public string CommandName
		{
			get { return Name; }
		}

        /// <summary>
        /// Dos command associated
        /// </summary>
		public string Command
		{
			get { return Cmd; }
			set { Cmd = value; }
		}

        /// <summary>
        /// Description of the command
        /// </summary>
		public string CommandDescription
		{
			get { return Description; }
		}

        /// <summary>
        /// Elapse time to process the command
        /// </summary>
		public long SpentElapseTime
		{
			get { return _SpentElapseTime; }
			set { _SpentElapseTime = value; }
		}

        /// <summary>
        /// Output trace returned by the DOS command
        /// </summary>
		public virtual string Output
		{
			get { return Trace.ToString(); }
		}

        /// <summary>
        /// Output error trace returned by the DOS command
        /// </summary>
		public virtual string ErrorOutput
		{
			get { return Errtrace; }
		}

        /// <summary>
        /// Exit code returned by the DOS process
        /// </summary>
       	public virtual int ExitCode
		{
			get { return _rc; }
			set { _rc = value; }
		}

        /// <summary>
        /// Check if a status change has been detected.
        /// </summary>
        public virtual bool EnableRestart
        {
            get
            {
                return CanBeRestarted;
            }
            set
            {
                CanBeRestarted = value;
            }
        }

        /// <summary>
        /// Error list provider used to dislay errors in the table tool error.
        /// </summary>
        public ErrorListProvider ErrorListPvd
        {
            get { return _errorListPvd; }
            set { _errorListPvd = value; }
        }

        /// <summary>
        /// Error list provider used to dislay errors in the output tool.
        /// </summary>
        public OutputWindowPane OutputPane
        {
            get { return _OutputPane; }
            set { _OutputPane = value; }
        }

        /// <summary>
        /// Summary to be displayed to report an error to Catia
        /// </summary>
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
        #endregion

        #region Implementation of interface IDosCommand
        /// <summary>
        /// Unique identifier of the command
        /// </summary>
        public string UUId
        {
            get
            {
                if (_uuId == null)
                {
                    _uuId = System.Guid.NewGuid().ToString();
                }
                return _uuId;
            }
            set
            {
                _uuId = value;
            }
        }

        /// <summary>
        /// Read Output trace
        /// </summary>
        public void ReadOutput(Object value)
        {
            if (value == null)
                throw (new ArgumentNullException());
            var p = value as System.Diagnostics.Process;

            if (p == null)
                throw (new ArgumentNullException());

            try
            {
                while (!p.HasExited)
                {
                    var reader = TextReader.Synchronized(
                        p.StandardOutput);

                    if (Trace != null)
                        Trace.Append(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called when the Dos process write an error on the EROR stream
        /// </summary>
        public virtual void Process_ErrorDataReceived(object sendingProcess, DataReceivedEventArgs outline)
        {
            Errtrace += " ";
            Process_OutputDataReceived(sendingProcess, outline);
        }

        /// <summary>
        /// Called when the Dos process write an error on the output stream
        /// </summary>
        public virtual void Process_OutputDataReceived(object sendingProcess, DataReceivedEventArgs outline)
        {
            if (outline == null)
            {
                throw new ArgumentNullException("outline");
            }

            if (string.IsNullOrEmpty(outline.Data))
                return;

            var sendingProc = sendingProcess as System.Diagnostics.Process;
            if (sendingProc != null)
            {
                System.Diagnostics.Debug.WriteLine(sendingProc.StartInfo.Arguments);
            }

            if (OutputPane != null)
                OutputPane.OutputString(outline.Data + Environment.NewLine);
        }

        /// <summary>
        /// Indicator of the execution environment of the application
        /// </summary>
        cmdEnvironment IDosCommand.ExecEnvironment
        {
            get { return _ExecEnvironment; }
        }

        /// <summary>
        /// Silent error when activate
        /// </summary>
        bool IDosCommand.SilentError
        {
            get { return SilentError; }
        }
        #endregion
		#region Member variables
        private string _name = string.Empty;

        /// <summary>
        /// Category of the command
        /// </summary>
		private string _category;

        /// <summary>
        /// The DOS commande to be executed.
        /// </summary>
		private string _cmd;

        /// <summary>
        /// Description of the command.
        /// </summary>
		private string _description;

        /// <summary>
        /// The command will be register in the log system.
        /// </summary>
		private bool _registerTrace;

        /// <summary>
        /// Synchronous or asynchronous mode.
        /// </summary>
		private bool _bModal;

        /// <summary>
        /// Error trace returned by the DOS command.
        /// </summary>
		private string _errtrace;

        /// <summary>
        /// Trace returned by the DOS command.
        /// </summary>
		private StringBuilder _traceBuilder;

        /// <summary>
        /// Working path of the command
        /// </summary>
		private string _workingPath;

        /// <summary>
        /// Elapse time to process the command
        /// </summary>
		private long _SpentElapseTime;

        /// <summary>
        /// Exit code returned by the DOS command.
        /// </summary>
		private int _rc;

        /// <summary>
        /// When the command is finished this command can be restart to restart a process when the phisical
        /// file has changed his status (from read only to write or vice versa).
        /// </summary>
        private bool _CanBeRestarted;

        /// <summary>
        /// Silent error when activate
        /// </summary>
        public bool SilentError=false;

        public cmdEnvironment _ExecEnvironment;

        private string _uuId = null;

        private ErrorListProvider _errorListPvd;

        private OutputWindowPane _OutputPane;

        /// <summary>
        /// Summary to be displayed to report an error to Catia
        /// </summary>
        private string _summary;
        #endregion
	}
}
