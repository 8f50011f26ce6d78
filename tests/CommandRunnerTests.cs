/*
 * Tests of the command runner. One runs a real shell command and checks its exit code, captured
 * output, filtered error text and summary. The other checks the exit codes that ComputeResult sets
 * from the trace and the command line.
 */
using System.Text;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class CommandRunnerTests
    {
        [Fact]
        public void ExecuteDosCommandGivesExitCodeTraceFilteredErrorsAndSummary()
        {
            CatToolServices services = CatToolServices.Instance;
            services.CurrentWorkspacePath = Host.NewFolder();
            var cmd = new CatDosCommand("TEST",
                "sh -c \"echo hello; echo '##note' >&2; echo '#Populating' >&2; echo bad thing >&2; exit 3\"",
                "Run a test command") { _ExecEnvironment = cmdEnvironment.AfterStart };

            int rc = services.ExecuteDosCommand(cmd);

            Assert.Equal(3, rc);
            Assert.Contains("hello", cmd.Trace.ToString());
            // The "##note" and "#Populating" lines are filtered out of the error text, so only
            // "bad thing" remains.
            Assert.Equal("bad thing", cmd.Errtrace);
            Assert.StartsWith(cmd.Command, cmd.Summary);
            Assert.Contains("Path:" + services.CurrentWorkspacePath, cmd.Summary);
            Assert.Contains("Exit code '3'.", cmd.Summary);
            Assert.Contains("Error output:\n{\nbad thing\n}", cmd.Summary);
            Assert.Contains("Standard output:\n{\nhello", cmd.Summary);
        }

        [Fact]
        public void ComputeResultFlagsAdlErrorsAndFailedPrerequisiteGeneration()
        {
            var adl = new CatDosCommand("SCM", "adl_ls", "List") { Trace = new StringBuilder("ok\n#ERR# ADL no level\n") };
            adl.ComputeResult();
            Assert.Equal(-10, adl.ExitCode);

            var preq = new CatDosCommand("MK", "mkGetPreq -p", "Prereqs") { Trace = new StringBuilder("# mkmk-WARNING: missing") };
            preq.ComputeResult();
            Assert.Equal(-1, preq.ExitCode);

            // This command is not "mkGetPreq -p", and "#ERR#ADL" lacks the space the ADL check
            // needs, so the exit code stays 0.
            var other = new CatDosCommand("MK", "mkmk", "Build") { Trace = new StringBuilder("# mkmk-WARNING: x\n#ERR#ADL") };
            other.ComputeResult();
            Assert.Equal(0, other.ExitCode);
        }
    }
}
