using System.IO;
using Xunit;

namespace BaseLib.Tests
{
    public class ZipManagerTests
    {
        [Fact]
        public void ArchiveFromDirUnpacksByteForByte()
        {
            using (var tmp = new TempDir())
            {
                string src = tmp.Dir("src");
                File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
                Directory.CreateDirectory(Path.Combine(src, "sub"));
                File.WriteAllBytes(Path.Combine(src, "sub", "b.bin"), new byte[] { 0, 1, 2, 255 });
                string zip = tmp.Path("a.zip");

                ZipManager.CreateArchiveFromDir(src, zip, false);
                string dst = tmp.Path("dst");
                ZipManager.UnpackToDir(zip, dst);

                Assert.Equal("alpha", File.ReadAllText(Path.Combine(dst, "a.txt")));
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(dst, "sub", "b.bin")));
            }
        }
    }
}
