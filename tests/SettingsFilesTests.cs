/*
 * Tests of the settings files: options and platform settings stored under the workspace's
 * ToolsData\VisualStudio folder, the list of recently opened workspaces, and XML-serialized
 * package and domain descriptions. In each case a value written is read back. An unexpected root
 * element, a badly written value or an unreadable file yields defaults, null or empty lists, where
 * these tests expect it, rather than an exception.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class SettingsFilesTests
    {
        /// <summary>
        /// Gives a fresh workspace with the options folder already made, for tests that write a
        /// file there before their first Get.
        /// </summary>
        private static string OptionsFolder()
        {
            CatToolServices.Instance.CurrentWorkspacePath = Host.NewFolder();
            string folder = CatToolServices.Instance.CurrentWorkspacePath + @"\ToolsData\VisualStudio";
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void WrittenOptionsAreReadBackByGet()
        {
            CatToolServices.Instance.CurrentWorkspacePath = Host.NewFolder();
            Assert.False(MkmkOptions.SavedOnDisk());

            MkmkOptions options = MkmkOptions.Get();
            options.Debug = true;
            options.ExtraOption = "-j 4";
            options.Write();

            // Get reads back what Write stored, and Force, never set, keeps false.
            MkmkOptions read = MkmkOptions.Get();
            Assert.True(MkmkOptions.SavedOnDisk());
            Assert.True(read.Debug);
            Assert.False(read.Force);
            Assert.Equal("-j 4", read.ExtraOption);
        }

        [Fact]
        public void OptionsFileWithBadBooleanOrOtherRootKeepsTheDefaults()
        {
            string folder = OptionsFolder();
            File.WriteAllText(Path.Combine(folder, "mkmkOptions.xml"),
                "<MkmkOptions><Warning>true</Warning><Edit>yes</Edit><Debug>True</Debug></MkmkOptions>");
            // Warning comes through, but Debug, written "True" in a file that also holds the
            // invalid "yes", stays false.
            MkmkOptions options = MkmkOptions.Get();
            Assert.True(options.Warning);
            Assert.False(options.Debug);

            File.WriteAllText(Path.Combine(folder, "mkmkOptions.xml"), "<Options><Warning>true</Warning></Options>");
            // Under another root element nothing is read, so Warning falls back to false.
            Assert.False(MkmkOptions.Get().Warning);
        }

        [Fact]
        public void PlatformConfigFileIsReadAndOtherRootGivesNoValues()
        {
            string folder = OptionsFolder();
            File.WriteAllText(Path.Combine(folder, "ExpPlatformConfig.xml"),
                "<ExpPlatform><Server>srv</Server><Space>sp/3DSpace</Space><Dashboard>db</Dashboard></ExpPlatform>");
            ExpPlatformConfig config = ExpPlatformConfig.Get();
            // Only Server changes, and Write keeps the Space value that was read from the file.
            config.Server = "other";
            config.Write();

            ExpPlatformConfig read = ExpPlatformConfig.Get();
            Assert.Equal("other", read.Server);
            Assert.Equal("sp/3DSpace", read.Space);

            File.WriteAllText(Path.Combine(folder, "ExpPlatformConfig.xml"), "<Platform><Server>srv</Server></Platform>");
            // Another root yields no values at all, so Server is null rather than "srv".
            Assert.Null(ExpPlatformConfig.Get().Server);
        }

        [Fact]
        public void WorkspacesAreSavedInWsMruAndAnUnreadableFileGivesEmptyLists()
        {
            FieldInfo instance = typeof(WsMRU).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            string file = CatToolServices.UserSettingsPath("WsMRU.xml");
            File.WriteAllText(file, "not xml");
            // Clearing the private singleton field makes the next Instance load the file again.
            instance.SetValue(null, null);
            // The timer closes any modal form every 200 ms, so that a dialog opened while the
            // unreadable file is loaded cannot block the test.
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f.Modal) { f.Close(); break; } };
            closer.Start();
            Assert.Empty(WsMRU.Instance.ScmWsRU);
            closer.Stop();

            // The saved workspace is expected to carry this Exe setting as its StartProgram, so it
            // is set before the entry is made and saved.
            Properties.Settings.Default.Exe = "CNEXT.exe";
            WsMRU.Instance.ScmWsRU.Add(new WsOpenInfo("ws1", "ACT_V6R2014", "img", "/ws1/ws1.sln", false, true));
            WsMRU.Instance.Save();
            // Resetting again makes Instance load what Save wrote: one workspace in the SCM list
            // and none in the other.
            instance.SetValue(null, null);

            WsOpenInfo read = Assert.Single(WsMRU.Instance.ScmWsRU);
            Assert.Equal("ws1", read.Name);
            Assert.True(read.Mode32);
            Assert.Equal("CNEXT.exe", read.StartProgram);
            Assert.Empty(WsMRU.Instance.NonScmWsRU);
        }

        [Fact]
        public void PackageAndDomainFilesRoundTripWithXmlSerializer()
        {
            string file = Path.Combine(Host.NewFolder(), "Package.xml");
            var package = new EePackage
            {
                Name = "Pkg",
                DataStream = new PackageDataStream { Name = "Stream" },
                Class = new[] { new PackageClass { Name = "Part", Type = "Feature", Event = new[] {
                    new PackageClassEvent { Name = "Created", EventInterface = "CATIPartEvent", StreamRef = new PackageClassEventStreamRef { Name = "Stream" } } } } }
            };
            using (var w = new StreamWriter(file)) new XmlSerializer(typeof(EePackage)).Serialize(w, package);
            // The same file is read as two types. mdPackage gets the name and classes, while
            // EePackage reaches the event, whose DisplayName joins Name and EventInterface with "
            // - ".
            using (var r = new StreamReader(file))
            {
                mdPackage md = (mdPackage)new XmlSerializer(typeof(mdPackage)).Deserialize(r);
                Assert.Equal("Pkg", md.Name);
                Assert.Equal("Part", Assert.Single(md.Class).Name);
            }
            using (var r = new StreamReader(file))
            {
                PackageClassEvent ev = ((EePackage)new XmlSerializer(typeof(EePackage)).Deserialize(r)).Class[0].Event[0];
                Assert.Equal("Created - CATIPartEvent", ev.DisplayName);
                Assert.Equal("Stream", ev.StreamRef.Name);
            }

            var domain = new Domain { Name = "D", UserExit = new[] { new DomainUserExit { Name = "UE", Interface = "CATIUserExit",
                AvailableFor = new[] { new DomainUserExitAvailableFor { Name = "Part", Operations = new[] { new DomainUserExitAvailableForOperation { Name = "Save" } } } } } } };
            // The domain goes through a string and back, down to the operation nested three levels
            // deep.
            var text = new StringWriter();
            new XmlSerializer(typeof(Domain)).Serialize(text, domain);
            Domain back = (Domain)new XmlSerializer(typeof(Domain)).Deserialize(new StringReader(text.ToString()));
            Assert.Equal("Save", back.UserExit[0].AvailableFor[0].Operations[0].Name);
        }
    }
}
