using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class VisualStudioServicesTests
    {
        [Fact]
        public void StatusBarVersionAndHelpReachVisualStudio()
        {
            var vs = Host.VisualStudio;
            CatInfoDlgManager.UpdateStatusBar("Building Fw");
            Assert.Equal("Building Fw", vs.StatusText);
            CatInfoDlgManager.ClearStatusBar();
            Assert.Equal("", vs.StatusText);

            // Version "11.0" maps to VisualStudio2012 and "17.0" to VisualStudio2013; the static
            // VisualVersion keeps the last mapped value.
            vs.Version = "11.0";
            Assert.Equal("VisualStudio2012", CatToolServices.Instance.GetVisualVersion());
            vs.Version = "17.0";
            Assert.Equal("VisualStudio2013", CatToolServices.Instance.GetVisualVersion());
            Assert.Equal("VisualStudio2013", CatToolServices.VisualVersion);

            CatToolServices.Instance.ShowHelpFromF1KeyWork("CATIProduct");
            Assert.Equal("CATIProduct", vs.HelpKeywords[vs.HelpKeywords.Count - 1]);
        }

        [Fact]
        public async Task WaitForProcessAttachesToTheProcessThatAppears()
        {
            var vs = Host.VisualStudio;
            string exe = Path.Combine(Host.NewFolder(), "odtwait");
            // A copy of sleep under a unique name gives WaitForProcess exactly one process to find
            // by that name.
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            // OverWriteEnvironment sets the iteration count and time gap that WaitForProcess
            // reads.
            CatToolServices.Instance.OverWriteEnvironment("DebugOdtIterations=40\nDebugOdtTimeGap=50\n");

            using (Process odt = Process.Start(exe, "10"))
            {
                int pid = await CatToolServices2.WaitForProcess("odtwait", CancellationToken.None);
                odt.Kill();
                Assert.Equal(odt.Id, pid);
                Assert.Contains(odt.Id, vs.AttachedProcesses);
            }

            // With smaller values, the search for a process that never starts ends quickly and
            // returns 0 without attaching anything.
            CatToolServices.Instance.OverWriteEnvironment("DebugOdtIterations=3\nDebugOdtTimeGap=10\n");
            int attached = vs.AttachedProcesses.Count;
            Assert.Equal(0, await CatToolServices2.WaitForProcess("odtnever", CancellationToken.None));
            Assert.Equal(attached, vs.AttachedProcesses.Count);
        }
    }
}
