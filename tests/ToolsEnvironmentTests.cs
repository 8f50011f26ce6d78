/*
 * Checks how TckInit, a level profile and the runtime-environment call fill CatToolServices'
 * environment dictionaries and the values derived from them, using the stub tools under
 * Host.Stubs.
 */
using System;
using System.IO;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class ToolsEnvironmentTests
    {
        [Fact]
        public void TckInitSetsTheToolsEnvironmentAndTckListListsTheLevels()
        {
            CatToolServices services = CatToolServices.Instance;
            services.CurrentWorkspacePath = Host.NewFolder();

            // TckInit returns 0 when the initializer runs without error.
            Assert.Equal(0, services.TckInit(Host.TckInitializer, false));

            string levels = Path.Combine(Host.Stubs, "levels");
            Assert.Equal(levels, services.afterInitDictionary["TCK_LEVELS"]);
            // The lower-case key reaches the same value as TCK_LEVELS in afterInitDictionary.
            Assert.Equal(levels, services.GetEnvValue("tck_levels"));
            // TckList("") returns the levels one per line; empty entries are dropped before the
            // comparison.
            Assert.Equal(new[] { "ACT_V6R2014", "ACT_V6R2015" },
                services.TckList("").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void TckProfileRetrieveAdlLevelAndRuntimeEnvironmentFollowTheLevel()
        {
            CatToolServices services = Host.Profile("ACT_V6R2014");

            // Loading a profile records its level as CATDefaultEnvironment.
            Assert.Equal("ACT_V6R2014", services.afterProfileDictionary["CATDefaultEnvironment"]);
            services.RetrieveAdlLevel();
            Assert.Equal("ADL_ODT V6R2014 level", CatToolServices.ScmVersion);

            // CreateRuntimeEnvironment returns true, sets CATInstallPath in the process
            // environment, and places no 3DSEnv.exe in the workspace.
            Assert.True(services.CreateRuntimeEnvironment());
            Assert.Equal(@"C:\DS\B214\intel_a", Environment.GetEnvironmentVariable("CATInstallPath"));
            Assert.False(File.Exists(Path.Combine(services.CurrentWorkspacePath, "3DSEnv.exe")));
        }

        [Fact]
        public void UnknownLevelLeavesNoProfileAndNoScmVersion()
        {
            // For a level the stubs do not know, the profile dictionary stays empty and
            // RetrieveAdlLevel leaves ScmVersion empty.
            CatToolServices services = Host.Profile("ACT_NONE");

            Assert.Empty(services.afterProfileDictionary);
            services.RetrieveAdlLevel();
            Assert.Empty(CatToolServices.ScmVersion);
        }

        [Fact]
        public void ExpPlatformConfigComesFromMkSetEnoviaEnvThenFromItsFile()
        {
            Host.Profile("ACT_V6R2014");
            // No configuration file exists before the first Get.
            Assert.False(ExpPlatformConfig.SavedOnDisk());

            // The first Get fills Server, Dashboard and Space from the profiled environment and
            // then writes them to disk.
            ExpPlatformConfig config = ExpPlatformConfig.Get();
            Assert.Equal("https://plm.example.invalid/enovia", config.Server);
            Assert.Equal("https://plm.example.invalid/3DDashboard", config.Dashboard);
            Assert.Equal("https://plm.example.invalid/3DSpace", config.Space);
            Assert.True(ExpPlatformConfig.SavedOnDisk());

            // With the change dictionary cleared, Get must read Space back from the saved file.
            CatToolServices.Instance.afterChangeDictionary.Clear();
            Assert.Equal(config.Space, ExpPlatformConfig.Get().Space);
        }
    }
}
