/*
 * Checks how the tool services read environment strings, turn workspace paths relative, find
 * prerequisites and their interface files, and write crash logs. All four tests work on the
 * CatToolServices singleton, so each first sets the workspace path or environment that its case
 * depends on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class EnvironmentAndPathsTests
    {
        [Fact]
        public void EnvironmentStringsGiveVariablesWithTheProcessCase()
        {
            CatToolServices services = CatToolServices.Instance;
            Environment.SetEnvironmentVariable("CatTestMixedCase", "old");

            // The key of a variable that already exists in the process takes that variable's case.
            // The name ends at the first "=", so a value may hold "=". The line without "=" is
            // skipped, which leaves three entries.
            Dictionary<string, string> vars = services.OverWriteEnvironment("CATTESTMIXEDCASE=new\nTOOLS=a=b\nnot a variable\nLAST=1\n");

            Assert.Equal("new", vars["CatTestMixedCase"]);
            Assert.False(vars.ContainsKey("CATTESTMIXEDCASE"));
            Assert.Equal("a=b", vars["TOOLS"]);
            Assert.Equal(3, vars.Count);
            // Lookup ignores case, and "TOOL", a mere prefix of a key, gives an empty string.
            Assert.Equal("a=b", services.GetEnvValue("tools"));
            Assert.Equal("", services.GetEnvValue("TOOL"));
            Assert.StartsWith("CATTESTMIXEDCASE=new", services.BuildEnv);

            services.afterProfileDictionary["A"] = "1";
            services.runtimeDictionary["B"] = "2";
            services.CleanEnv();
            Assert.Empty(services.afterProfileDictionary);
            Assert.Empty(services.runtimeDictionary);
        }

        [Fact]
        public void FullPathsUnderTheWorkspaceBecomeRelative()
        {
            string ws = Host.NewFolder();
            Directory.CreateDirectory(Path.Combine(ws, "Fw", "src"));
            File.WriteAllText(Path.Combine(ws, "Fw", "src", "a.cpp"), "");
            CatToolServices.Instance.CurrentWorkspacePath = ws.Replace('/', '\\');

            // A path under the workspace loses that prefix and takes backslashes. A path outside
            // it keeps its full form, and an empty path throws.
            Assert.Equal(@"Fw\src\a.cpp", CatToolServices.FromFullPathToRelative(ws + "/Fw/src/a.cpp"));
            Assert.Equal(@"\nowhere\b.cpp", CatToolServices.FromFullPathToRelative("/nowhere/b.cpp"));
            Assert.Throws<ArgumentNullException>(() => CatToolServices.FromFullPathToRelative(""));
        }

        [Fact]
        public void InterfacesAreListedFromTheIidFilesOfEachPrerequisite()
        {
            CatToolServices services = CatToolServices.Instance;
            string ws = Host.NewFolder(), prereq = Host.NewFolder();
            services.CurrentWorkspacePath = ws;
            services.OverWriteEnvironment("BLD_HOST_OS=win_b64\n");
            File.WriteAllText(Path.Combine(ws, "Install_config_win_b64"), "# prerequisites\n" + prereq + ";/missing\n");

            // The workspace comes first, then each ";"-separated entry of the non-comment line,
            // even a folder that does not exist.
            Assert.Equal(new List<string> { ws, prereq, "/missing" }, CatToolServices.ReadPrereqFile(ws));

            string dictionary = Path.Combine(prereq, "win_b64", "code", "dictionary");
            Directory.CreateDirectory(dictionary);
            File.WriteAllText(Path.Combine(dictionary, "Fw.iid"), "IID_CATIPart CATIPart\nIID_CATBase CATBase\nalone\nIID_X CATiLight {guid}\n");
            File.WriteAllText(Path.Combine(dictionary, "Fw.dico"), "IID_CATIOther CATIOther\n");

            // Only the prerequisite's win_b64 dictionary .iid file counts. Lines whose second word
            // is not a CATI/CATi name, and one-word lines, give nothing, and so does the .dico
            // file.
            Assert.Equal(new[] { "CATIPart", "CATiLight" }, CatToolServices.GetInterfacesListFromIid());
        }

        [Fact]
        public void CrashLogIsWrittenOncePerStackWhenIdeDebugIsSet()
        {
            string logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuavaNex");
            Exception error;
            try { throw new InvalidOperationException("tool crashed"); } catch (Exception e) { error = e; }

            CatToolServices.Instance.OverWriteEnvironment("PATH=/bin\n");
            CatLogManager.SendMail(error, "first");
            // With IDE_DEBUG absent from the environment, no log file is written.
            Assert.False(Directory.Exists(logs) && Directory.GetFiles(logs).Length > 0);

            CatToolServices.Instance.OverWriteEnvironment("IDE_DEBUG=1\n");
            CatLogManager.SendMail(error, "second");
            string log = Assert.Single(Directory.GetFiles(logs));
            string text = File.ReadAllText(log);
            Assert.Contains("Code version : CATSCMBase.dll", text);
            Assert.Contains("tool crashed", text);
            Assert.Contains("CALL STACK:", text);
            Assert.Contains("Info:second", text);
            Assert.Contains("HISTORY:", text);

            // A second report of the same exception leaves the single log's text unchanged.
            CatLogManager.SendMail(error, "third");
            Assert.Equal(text, File.ReadAllText(log));
        }
    }
}
