/*
 * Round-trip tests for ZipManager. Archives are built from a folder, from a list of files or from
 * a name-to-stream dictionary, and the tests then read them back by bare file name or by full
 * entry path. They also list the files in a folder of the archive and read files out of a zip
 * nested inside another. Each test works in a TempDir that is disposed when its using block ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace BaseLib.Tests
{
    public class ZipManagerTests
    {
        /// <summary>
        /// Wraps UTF-8 bytes as an archive entry's content; a dictionary key such as "dir/one.txt"
        /// gives that entry's path.
        /// </summary>
        static MemoryStream Text(string text) { return new MemoryStream(Encoding.UTF8.GetBytes(text)); }

        /// <summary>
        /// ToArray copies the whole buffer whatever the stream's Position, so a stream from
        /// ZipManager needs no rewinding before it is checked.
        /// </summary>
        static string Read(MemoryStream stream) { return Encoding.UTF8.GetString(stream.ToArray()); }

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

                // False keeps the source folder, which is checked at the end; the nested "sub"
                // folder must come back at the same relative path.
                ZipManager.CreateArchiveFromDir(src, zip, false);
                string dst = tmp.Path("dst");
                ZipManager.UnpackToDir(zip, dst);

                Assert.Equal("alpha", File.ReadAllText(Path.Combine(dst, "a.txt")));
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(dst, "sub", "b.bin")));
                Assert.True(Directory.Exists(src));
            }
        }

        [Fact]
        public void ArchiveFromDirCanRemoveTheSource()
        {
            using (var tmp = new TempDir())
            {
                string src = tmp.Dir("src");
                File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");

                // True removes the source folder, yet the archive must still give back a.txt.
                ZipManager.CreateArchiveFromDir(src, tmp.Path("a.zip"), true);

                Assert.False(Directory.Exists(src));
                Assert.Equal("alpha", Read(ZipManager.GetFileFromArchive(tmp.Path("a.zip"), "a.txt")));
            }
        }

        [Fact]
        public void FilesAreFoundByNameOrByFullPath()
        {
            using (var tmp = new TempDir())
            {
                string zip = tmp.Path("a.zip");
                ZipManager.CreateArchive(zip, new Dictionary<string, MemoryStream>
                {
                    { "top.txt", Text("top") },
                    { "dir/one.txt", Text("one") },
                    { "dir/sub/two.txt", Text("two") }
                });

                // With the default third argument, a bare name finds "dir/one.txt" even though the
                // entry sits in a folder.
                Assert.Equal("one", Read(ZipManager.GetFileFromArchive(zip, "one.txt")));
                // Passing false asks for a match on the full entry path, so "dir/sub/two.txt" is
                // found while the bare "two.txt" below gives null.
                Assert.Equal("two", Read(ZipManager.GetFileFromArchive(zip, "dir/sub/two.txt", false)));
                Assert.Null(ZipManager.GetFileFromArchive(zip, "two.txt", false));
                Assert.Null(ZipManager.GetFileFromArchive(zip, "missing.txt"));
                // The stream overload reads from an already opened archive instead of a path.
                Assert.Equal("top", Read(ZipManager.GetFileFromArchiveInStream(File.OpenRead(zip), "top.txt")));

                var all = ZipManager.GetAllFilesFromArchive(zip);
                // Keys are bare file names without folders, so three entries give "one.txt",
                // "top.txt" and "two.txt".
                Assert.Equal(new[] { "one.txt", "top.txt", "two.txt" }, all.Keys.OrderBy(k => k));
                Assert.Equal("two", Read(all["two.txt"]));

                // Only direct children are listed: "dir" yields one.txt but not two.txt from
                // dir/sub, and a backslash path is accepted like a slash path.
                Assert.Equal(new[] { "one.txt" }, ZipManager.GetAllFilesFromDirectoryInArchive(zip, "dir"));
                Assert.Equal(new[] { "two.txt" }, ZipManager.GetAllFilesFromDirectoryInArchive(zip, "dir/sub"));
                Assert.Equal(new[] { "two.txt" }, ZipManager.GetAllFilesFromDirectoryInArchive(zip, "dir\\sub"));
            }
        }

        [Fact]
        public void SameFileNameInTwoFoldersKeepsBothFiles()
        {
            using (var tmp = new TempDir())
            {
                string zip = tmp.Path("same.zip");
                ZipManager.CreateArchive(zip, new Dictionary<string, MemoryStream> { { "a/same.txt", Text("a") }, { "b/same.txt", Text("b") } });

                var all = ZipManager.GetAllFilesFromArchive(zip);

                // When two entries share a bare name, one keeps the bare key ("same.txt" holds
                // "a") and the other is keyed by its full path "b/same.txt".
                Assert.Equal(2, all.Count);
                Assert.Equal("a", Read(all["same.txt"]));
                Assert.Equal("b", Read(all["b/same.txt"]));
            }
        }

        [Fact]
        public void SubArchiveFilesAreRead()
        {
            using (var tmp = new TempDir())
            {
                // The inner archive is built in memory and stored as an ordinary entry under
                // "pack/inner.zip"; the lookup below finds it by bare name and returns its files,
                // or null when no such entry exists.
                var inner = ZipManager.CreateArchiveToMemoryStream(new Dictionary<string, MemoryStream> { { "in.txt", Text("inside") } });
                string zip = tmp.Path("outer.zip");
                ZipManager.CreateArchive(zip, new Dictionary<string, MemoryStream> { { "pack/inner.zip", inner }, { "x.txt", Text("x") } });

                var files = ZipManager.GetAllFilesFromSubArchive(zip, "inner.zip");

                Assert.Equal(new[] { "in.txt" }, files.Keys);
                Assert.Equal("inside", Read(files["in.txt"]));
                Assert.Null(ZipManager.GetAllFilesFromSubArchive(zip, "none.zip"));
            }
        }

        [Fact]
        public void ArchiveFromFilesHoldsEachFileByName()
        {
            using (var tmp = new TempDir())
            {
                string dir = tmp.Dir("files");
                File.WriteAllText(Path.Combine(dir, "a.txt"), "alpha");
                File.WriteAllText(Path.Combine(dir, "b.txt"), "beta");
                string zip = tmp.Path("f.zip");

                // Each file is stored under its own name without its folder, so the keys read back
                // are "a.txt" and "b.txt".
                ZipManager.CreateArchiveFromFiles(zip, new List<string> { Path.Combine(dir, "a.txt"), Path.Combine(dir, "b.txt") });

                var all = ZipManager.GetAllFilesFromArchive(zip);
                Assert.Equal(2, all.Count);
                Assert.Equal("alpha", Read(all["a.txt"]));
                Assert.Equal("beta", Read(all["b.txt"]));
            }
        }
    }
}
