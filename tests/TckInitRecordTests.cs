/*
 * Tests how CatToolServices records the toolkit initializer path in the per-user TckEnv.txt file,
 * reads it back, checks that it is valid, and compares its time with the environment file's time.
 * Each test first deletes TckEnv.txt, so a record left by an earlier test cannot change the
 * result.
 */
using System;
using System.IO;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class TckInitRecordTests
    {
        /// <summary>
        /// The path is resolved once through UserSettingsPath and shared by all three tests.
        /// </summary>
        private static readonly string TckEnv = CatToolServices.UserSettingsPath("TckEnv.txt");

        [Fact]
        public void OverwrittenInitializerIsReadBackAndChecked()
        {
            File.Delete(TckEnv);
            CatToolServices.OverwriteTckInitPath(Host.TckInitializer, "12/18/2026 10:00:00");
            // The second overwrite passes an empty time; the two-line count checked below shows
            // that it replaces the first record instead of appending to it.
            CatToolServices.OverwriteTckInitPath("/nowhere/tck_init.bat", "");

            Assert.Equal("/nowhere/tck_init.bat", CatToolServices.GetTckInitPath());
            // A recorded path that does not exist on disk is reported as not valid, even though
            // GetTckInitPath still returns it.
            Assert.False(CatToolServices.IsTckInitValid);
            Assert.Equal(2, File.ReadAllLines(TckEnv).Length);

            CatToolServices.OverwriteTckInitPath(Host.TckInitializer, "");
            Assert.True(CatToolServices.IsTckInitValid);
            Assert.True(CatToolServices.IsEnvFileNewerThanTckInit());
        }

        [Fact]
        public void FirstReadRecordsTheInitializerOfTheEnvironmentFile()
        {
            string envFolder = Host.NewFolder();
            File.WriteAllText(Path.Combine(envFolder, "S2Env.txt"), "DSX_LEVEL=B214\nDSX_TCK_INIT=" + Host.TckInitializer + "\n");
            // Takes the folder two levels above the assembly's own directory, where EnvDir.txt and
            // EnvName.txt name the folder and base name of the environment file to read.
            string above = Directory.GetParent(Path.GetDirectoryName(typeof(CatToolServices).Assembly.Location)).Parent.FullName;
            string envDir = Path.Combine(above, "EnvDir.txt"), envName = Path.Combine(above, "EnvName.txt");
            File.WriteAllText(envDir, envFolder);
            File.WriteAllText(envName, "S2Env");
            try
            {
                File.Delete(TckEnv);
                // With no TckEnv.txt present, the first read takes DSX_TCK_INIT from S2Env.txt;
                // the second read must return the same path.
                Assert.Equal(Host.TckInitializer, CatToolServices.GetTckInitPath());
                Assert.Equal(Host.TckInitializer, CatToolServices.GetTckInitPath());
                Assert.False(CatToolServices.IsEnvFileNewerThanTckInit());

                // Moving the environment file's write time an hour ahead makes it newer than the
                // record, which flips the comparison.
                File.SetLastWriteTimeUtc(Path.Combine(envFolder, "S2Env.txt"), DateTime.UtcNow.AddHours(1));
                Assert.True(CatToolServices.IsEnvFileNewerThanTckInit());
            }
            finally
            {
                // Both pointer files are removed in finally so that later tests do not pick up the
                // S2Env environment.
                File.Delete(envDir);
                File.Delete(envName);
            }
        }

        [Fact]
        public void DefaultInitializerStaysBehindTheLicenceCheck()
        {
            File.Delete(TckEnv);
            Assert.Equal("", CatToolServices.GetDefaultTck());

            CatToolServices.Instance.CurrentWorkspacePath = Host.NewFolder();
            // TckInit with an empty path still returns 0 and fills afterInitDictionary, yet
            // records no initializer path.
            Assert.Equal(0, CatToolServices.Instance.TckInit("", false));
            Assert.Equal("", CatToolServices.GetTckInitPath());
            Assert.NotEmpty(CatToolServices.Instance.afterInitDictionary);
        }
    }
}
