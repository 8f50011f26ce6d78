/*
 * Contract for a shell command run by the tool services, exposing its command line, working path,
 * output, exit code, trace and timing. UUId links a command to its log tree node, and Trace is
 * what callers read once it has run.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System.Diagnostics;
    using System.Text;
    using EnvDTE;

    public interface IDosCommand
    {
        string CommandName { get; }

        /// <summary>
        /// True if its status must be appended in the BotTab
        /// </summary>
        bool RegisterTrace { get; }

        string Command { get; set; }

        string CommandDescription { get; }

        long SpentElapseTime { get; set; }

        string Output { get; }

        string ErrorOutput { get; }

        int ExitCode { get; set; }

        bool EnableRestart { get; }

        string Summary { get; set; }

        string UUId { get; set; }

        string WorkingPath { get; set; }

        bool IsModal { get; }

        string Errtrace { get; set; }

        StringBuilder Trace { get; set; }

        void ComputeResult();

        void ReadOutput(object value);

        /// <summary>
        /// These signatures match DataReceivedEventHandler, so they can be attached to a Process's
        /// output and error events.
        /// </summary>
        void Process_OutputDataReceived(object sendingProcess, DataReceivedEventArgs outline);
        void Process_ErrorDataReceived(object sendingProcess, DataReceivedEventArgs outline);

        OutputWindowPane OutputPane { get; }
 
        cmdEnvironment ExecEnvironment { get; }

        bool SilentError { get; }
    }
}
