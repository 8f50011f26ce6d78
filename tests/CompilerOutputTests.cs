using System.Linq;
using QuavaNex.VisualStudio.StandIn;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class CompilerOutputTests
    {
        [Fact]
        public void ParseCompilLineIgnoresLinesWithoutMarkersAndReadsEachErrorForm()
        {
            var pane = new OutputPaneStandIn();
            var cmd = new CatDosCommand("MK", "mkmk", "Build") { OutputPane = pane.Pane };
            int errors = 0;

            CatToolServices.ParseCompilLine("Compiling a.cpp", ref errors, cmd);
            CatToolServices.ParseCompilLine("b.obj : warning LNK4099: PDB 'x.pdb' was not found", ref errors, cmd);
            CatToolServices.ParseCompilLine(null, ref errors, cmd);
            Assert.Empty(pane.TaskItems);

            CatToolServices.ParseCompilLine("# syst-ERROR: [Fw/Module.m] Imakefile.mk 7 missing", ref errors, cmd);
            CatToolServices.ParseCompilLine(@"d:\ws\Fw\Module.m\src\c.cpp(105) : error C2065: 'x' : undeclared identifier", ref errors, cmd);
            CatToolServices.ParseCompilLine("c.obj : error LNK2019: unresolved external symbol", ref errors, cmd);

            Assert.Equal(3, errors);
            Assert.All(pane.TaskItems, t => Assert.Equal(EnvDTE.vsTaskPriority.vsTaskPriorityHigh, t.Priority));
            Assert.Equal(new[] { "[Fw/Module.m]", @"d:\ws\Fw\Module.m\src\c.cpp", "" }, pane.TaskItems.Select(t => t.File));
            Assert.Equal(new[] { 7, 105, 1 }, pane.TaskItems.Select(t => t.Line));
            // The text after "(105) :" keeps its leading space behind the "[MkMk] " prefix, which
            // gives two spaces.
            Assert.Equal("[MkMk]  error C2065: 'x' : undeclared identifier", pane.TaskItems[1].Description);
        }
    }
}
