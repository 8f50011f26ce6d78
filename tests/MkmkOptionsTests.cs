using System.IO;
using Xunit;

namespace QuavaNex.VisualStudio.CATSCMBase.Tests
{
    public class MkmkOptionsTests
    {
        [Fact]
        public void WrittenOptionsAreReadBackByGet()
        {
            CatToolServices.Instance.CurrentWorkspacePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.False(MkmkOptions.SavedOnDisk());

            MkmkOptions options = MkmkOptions.Get();
            options.Debug = true;
            options.ExtraOption = "-j 4";
            options.Write();

            MkmkOptions read = MkmkOptions.Get();
            Assert.True(MkmkOptions.SavedOnDisk());
            Assert.True(read.Debug);
            Assert.False(read.Force);
            Assert.Equal("-j 4", read.ExtraOption);
        }
    }
}
