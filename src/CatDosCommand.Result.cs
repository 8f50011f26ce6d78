/*
 * After a command has run, cleans its error text and may replace its exit code. Lines starting
 * with "##", and "#" lines that contain "opulat", are dropped from Errtrace. A trace line starting
 * with "#ERR# ADL" sets -10, and a prerequisite command whose output holds a mkmk warning sets -1.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System.Text;

    /// <summary>
    /// The cat script command.
    /// </summary>
    public partial class CatDosCommand
    {
        // attributes
        private bool _canBeKilled;

        public bool CanBeKilled { get => _canBeKilled; set => _canBeKilled = value; }

        public void ComputeResult()
        {
            // Filters
            var st = new StringBuilder();
            // Filter error trace ##Error, #ERR#
            foreach (var s in Errtrace.Split('\n'))
            {
                if (s.StartsWith("##")) continue;
                if (s.StartsWith("#") && s.Contains("opulat")) continue;
                st.Append(s).Append('\n');
            }

            Errtrace = st.ToString().TrimEnd('\n');

            // check ADL error
            foreach (var s in Trace.ToString().Split('\n'))
            {
                if (s.StartsWith("#ERR# ADL"))
                {
                    // Only the first ADL line matters. The prerequisite check below runs
                    // afterwards, so when both cases hold the final code is -1, not -10.
                    ExitCode = -10;
                    break;
                }
            }

            // check if mkmk generation failed
            if (Cmd.StartsWith("mkGetPreq -p") && Output.Contains("# mkmk-WARNING"))
                ExitCode = -1;
        }
    }
}
