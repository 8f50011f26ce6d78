namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    using CATSCMBase;

    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// The cat script command.
    /// </summary>
    public partial class CatDosCommand : QuavaNex.VisualStudio.CATWSInterop.IDosCommand
    {
        public CatDosCommand(string category, string cmd, string description)
        {
            _name = string.Empty;
            SilentError = false;
            RegisterTrace = true;
            IsModal = false;
            Errtrace = string.Empty;
            Trace = new StringBuilder();
            WorkingPath = string.Empty;
            CanBeRestarted = false;

            this.Category = category;
            this.Cmd = cmd;
            this.Description = description;
            ExecEnvironment = CATWSInterop.cmdEnvironment.INTERACTIVE;
            CanBeKilled = true;
        }

        public virtual QuavaNex.VisualStudio.CATWSInterop.IDosCommand Clone()
        {
            CatDosCommand icmd = new CatDosCommand(Category, Cmd, Description)
            {
                RegisterTrace = RegisterTrace,
                IsModal = IsModal,
                WorkingPath = WorkingPath,
                CanBeRestarted = CanBeRestarted,
                ExecEnvironment = ExecEnvironment,
                SilentError = SilentError,
                UUId = null,
                ErrorListPvd = this.ErrorListPvd,
                OutputPane = this.OutputPane
            };

            return icmd;
        }

        // attributes
        private string _name;
        private string _category;
        private string _cmd;
        private string _description;
        private bool _registerTrace;
        private bool _isModal;
        private string _errtrace;
        private StringBuilder _trace;
        private string _workingPath;
        private bool _canBeRestarted;
        private bool _canBeKilled;
        private long _SpentElapseTime;
        private int _ExitCode;
        private ErrorListProvider _ErrorListPvd;
        private EnvDTE.OutputWindowPane _OutputPane;
        private string _Summary;
        private string _uuId;

        private string Name
        {
            get => string.IsNullOrEmpty(_name) ? Category : _name;
            set => _name = value;
        }

        public string Category { get => _category; set => _category = value; }

        public string Cmd { get => _cmd; set => _cmd = value; }

        public string Description { get => _description; set => _description = value; }
        public bool RegisterTrace { get => _registerTrace; set => _registerTrace = value; }
        public bool IsModal { get => _isModal; set => _isModal = value; }
        public string Errtrace { get => _errtrace; set => _errtrace = value; }
        public StringBuilder Trace { get => _trace; set => _trace = value; }
        public string WorkingPath { get => _workingPath; set => _workingPath = value; }
        public bool CanBeRestarted { get => _canBeRestarted; set => _canBeRestarted = value; }
        public bool CanBeKilled { get => _canBeKilled; set => _canBeKilled = value; }

        // Properties
        public string CommandName => Name;

        public string Command
        {
            get
            {
                return Cmd;
            }

            set
            {
                Cmd = value;
            }
        }

        public string CommandDescription => Description;

        public long SpentElapseTime { get => _SpentElapseTime; set => _SpentElapseTime = value; }

        public virtual string Output => Trace.ToString();

        public virtual string ErrorOutput => Errtrace.Trim();

        public virtual int ExitCode { get => _ExitCode; set => _ExitCode = value; }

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

        public ErrorListProvider ErrorListPvd { get => _ErrorListPvd; set => _ErrorListPvd = value; }

        public EnvDTE.OutputWindowPane OutputPane { get => _OutputPane; set => _OutputPane = value; }

        public string Summary { get => _Summary; set => _Summary = value; }

        public string UUId
        {
            get
            {
                return _uuId ?? (_uuId = Guid.NewGuid().ToString());
            }

            set
            {
                _uuId = value;
            }
        }

        // Methods

        public void ReadOutput(Object value)
        {
            if (value == null)
            {
                throw new System.ArgumentNullException();
            }

            Process p = value as Process;
            if (p == null) throw new ArgumentNullException();

            // Redirect the output stream of the child process.
            try
            {
                while (!p.HasExited)
                {
                    TextReader stdOut = TextReader.Synchronized(p.StandardOutput);
                    if (Trace != null)
                        Trace.Append(stdOut.ReadToEnd());
                }
            }
            catch (Exception)
            {
                // target closed or end of communication
            }
        }

        public void ComputeResult()
        {
            // Filters
            var st = new StringBuilder();
            // Filter error trace ##Error, #ERR#
            foreach (var s in Errtrace.Split('\n'))
            {
                if (s.StartsWith("##")) continue;
                if (s.StartsWith("#") && s.Contains("opulat")) continue;
                st.Append(s);
            }

            Errtrace = st.ToString();

            // check ADL error
            foreach (var s in Trace.ToString().Split('\n'))
            {
                if (s.StartsWith("#ERR# ADL"))
                {
                    ExitCode = -10;
                    break;
                }
            }

            // check if mkmk generation failed
            if (Cmd.StartsWith("mkGetPreq -p") && Output.Contains("# mkmk-WARNING"))
                ExitCode = -1;
        }

        //////////////////////////////////////////////////////////////////////////
        //
        // Event Handler and Log trace methods
        //
        //////////////////////////////////////////////////////////////////////////
        public virtual void Process_ErrorDataReceived(object sendingProcess, DataReceivedEventArgs outline)
        {
            var data = outline?.Data;
            if (!string.IsNullOrEmpty(data))
            {
                Process_OutputDataReceived(sendingProcess, outline);
            }
        }

        public virtual void Process_OutputDataReceived(object sendingProcess, DataReceivedEventArgs outline)
        {
            if (outline == null) throw new ArgumentNullException("outline");

            var output = outline.Data;
            if (string.IsNullOrEmpty(output)) return;

            if (sendingProcess is Process proc) Debug.WriteLine(proc.StartInfo.Arguments);

            if (OutputPane != null) OutputPane.OutputString(output + Environment.NewLine);
        }

        #region IDosCommand Members

        QuavaNex.VisualStudio.CATWSInterop.cmdEnvironment QuavaNex.VisualStudio.CATWSInterop.IDosCommand.ExecEnvironment => this.ExecEnvironment;

        bool QuavaNex.VisualStudio.CATWSInterop.IDosCommand.SilentError => this.SilentError;

        #endregion
    }
}
