/*
 * Tests FileManager's helpers for reading, writing, moving, deleting and clearing files, each in
 * its own temporary folder.
 */
using System.IO;
using Xunit;

namespace BaseLib.Tests
{
    public class FileManagerTests
    {
        [Fact]
        public void ReadFileBytesGivesBytesAndLengthWithinLimit()
        {
            using (var tmp = new TempDir())
            {
                string file = tmp.Path("a.bin");
                File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4 });
                long length;

                Assert.Equal(new byte[] { 1, 2, 3, 4 }, FileManager.ReadFileBytes(file, out length));
                // The out value reports the file's length in bytes.
                Assert.Equal(4, length);
                // A limit of 3 is below the file's 4 bytes, so the result is null rather than a
                // partial read.
                Assert.Null(FileManager.ReadFileBytes(file, out length, 3));
            }
        }

        [Fact]
        public void StreamToByteReadsFromTheStart()
        {
            var stream = new MemoryStream(new byte[] { 9, 8, 7 });
            // Position 2 shows that StreamToByte reads from the start whatever the current
            // position.
            stream.Position = 2;

            Assert.Equal(new byte[] { 9, 8, 7 }, FileManager.StreamToByte(stream));
        }

        [Fact]
        public void CreateFileOverwritesAndCreateFileFromStreamWrites()
        {
            using (var tmp = new TempDir())
            {
                string file = tmp.Path("a.bin");
                FileManager.CreateFile(file, new byte[] { 1, 2, 3, 4 });
                // The shorter second write leaves none of the first write's bytes behind, so
                // CreateFile truncates an existing file.
                FileManager.CreateFile(file, new byte[] { 5 });
                Assert.Equal(new byte[] { 5 }, File.ReadAllBytes(file));

                FileManager.CreateFileFromStream(file, new MemoryStream(new byte[] { 6, 7 }));
                Assert.Equal(new byte[] { 6, 7 }, File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void ReplaceFileMovesIntoFolderAndReplaces()
        {
            using (var tmp = new TempDir())
            {
                // The target folder is not created here; the first ReplaceFile must create it
                // itself.
                string target = tmp.Path("target"), moved = Path.Combine(target, "a.txt");
                File.WriteAllText(tmp.Path("a.txt"), "first");
                Assert.True(FileManager.ReplaceFile(tmp.Path("a.txt"), target));
                Assert.False(File.Exists(tmp.Path("a.txt")));
                Assert.Equal("first", File.ReadAllText(moved));

                File.WriteAllText(tmp.Path("a.txt"), "second");
                // A file of the same name already in the target is replaced by the new content.
                Assert.True(FileManager.ReplaceFile(tmp.Path("a.txt"), target));
                Assert.Equal("second", File.ReadAllText(moved));

                // Moving a file onto its own location succeeds and keeps its content.
                Assert.True(FileManager.ReplaceFile(moved, target));
                Assert.Equal("second", File.ReadAllText(moved));
            }
        }

        [Fact]
        public void ClearDirectoryKeepsOnlyTheFolderAndDeleteFileDeletes()
        {
            using (var tmp = new TempDir())
            {
                string dir = tmp.Dir("dir");
                File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "b");

                // Files and nested subfolders are removed, but the folder itself stays.
                FileManager.ClearDirectory(dir);

                Assert.True(Directory.Exists(dir));
                Assert.Empty(Directory.GetFileSystemEntries(dir));

                File.WriteAllText(tmp.Path("c.txt"), "c");
                Assert.True(FileManager.DeleteFile(tmp.Path("c.txt")));
                Assert.False(File.Exists(tmp.Path("c.txt")));
            }
        }
    }
}
