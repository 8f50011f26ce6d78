using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using EnvDTE80;

namespace QuavaNex.VisualStudio.CATSCMBase
{
    public class CatToolServices2
    {
        public static int defaultIteration = 180; // 90 seconds
        public static int defaultGap = 500; // 500 milliseconds

        /// <summary>
        /// Resets the wait parameters to their defaults.
        /// </summary>
        public static void ResetParameters()
        {
            defaultIteration = 180; // 90 seconds
            defaultGap = 500; // 500 milliseconds
        }

        /// <summary>
        /// The task wait for process.
        /// </summary>
        /// <param name="procName">
        /// The proc name.
        /// </param>
        /// <param name="ct">
        /// The ct.
        /// </param>
        /// <returns>
        /// The task.
        /// </returns>
        public static async Task<int> WaitForProcess(string procName, CancellationToken ct)
        {
            var procId = 0;
            var attached = false;
            var strIteration = CatToolServices.Instance.GetEnvValue("DebugOdtIterations");
            var iteration = (string.IsNullOrEmpty(strIteration)) ? defaultIteration : Convert.ToInt32(strIteration);
            var strGap = CatToolServices.Instance.GetEnvValue("DebugOdtTimeGap");
            var gap = (string.IsNullOrEmpty(strGap)) ? defaultGap : Convert.ToInt32(strGap);

            for (var i = 0; !attached && i < iteration; i++)
            {
                await Task.Delay(gap);
                var processes = Process.GetProcessesByName(procName);
                if (processes.Length > 0)
                {
                    attached = true;
                    procId = processes[0].Id;
                    AttachToProcess(procId);
                }

                ct.ThrowIfCancellationRequested();
            }

            return procId;
        }

        /// <summary>
        /// The attach to process.
        /// </summary>
        /// <param name="procId">
        /// The proc id.
        /// </param>
        public static bool AttachToProcess(int procId)
        {
            if (procId == 0) return false;
            var objDTE = (DTE2)CatToolServices.Instance.ServiceProvider.GetService(typeof(EnvDTE.DTE));
            if (objDTE == null) return false;
            var dbg = objDTE.Debugger;
            if (dbg == null) return false;

            // Attach to process Id given.
            foreach (EnvDTE.Process proc in dbg.LocalProcesses)
            {
                if (proc.ProcessID == procId)
                {
                    proc.Attach();
                    return true;
                }
            }
            return false;
        }
    }
}
