using System;
using System.IO;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    /// <summary>
    /// Does the host's part for the tests: points the library at the command interpreter
    /// stand-in and gives each test its own folders.
    /// </summary>
    internal static class Host
    {
        internal static readonly string Stubs = FindStubs();

        internal static string TckInitializer => Path.Combine(Stubs, "tck_init.bat");

        static Host()
        {
            CatToolServices.Instance.PsiInit.FileName = Path.Combine(Stubs, "cmd");
        }

        private static string FindStubs()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "cmd")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs");
        }

        internal static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Sets up the tools environment of a level as the extension's package does: the tools
        /// initializer, the level's profile, and the build environment from it.
        /// </summary>
        internal static CatToolServices Profile(string level)
        {
            CatToolServices services = CatToolServices.Instance;
            services.CurrentWorkspacePath = NewFolder();
            services.TckInit(TckInitializer, false);
            services.TckProfile(level);
            services.afterChangeDictionary = services.OverWriteEnvironment(services.ActualEnvironmentString);
            return services;
        }
    }
}
