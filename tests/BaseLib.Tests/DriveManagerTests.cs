/*
 * Checks that DriveManager reports the file system of the drive that holds a file, by comparing it
 * with DriveInfo for the same path root. The NTFS test must agree with that format name.
 */
using System.IO;
using Xunit;

namespace BaseLib.Tests
{
    public class DriveManagerTests
    {
        [Fact]
        public void FileSystemTypeIsThatOfTheHoldingDrive()
        {
            using (var tmp = new TempDir())
            {
                string file = tmp.Path("a.txt");
                File.WriteAllText(file, "a");
                string format = new DriveInfo(Path.GetPathRoot(file)).DriveFormat;

                // The file exists before the query, so the path being checked is real.
                Assert.Equal(format, DriveManager.GetFileSystemType(file));
                Assert.Equal(format == "NTFS", DriveManager.IsNTFSFileSystem(file));
            }
        }
    }
}
