/*
 * Tests Log. Text entries and exceptions are appended to a file in a "Logs" subfolder of the given
 * root, and Write reports failure instead of throwing.
 */
using System;
using System.IO;
using Xunit;

namespace BaseLib.Tests
{
    public class LogTests
    {
        [Fact]
        public void WriteTextAppendsCommentEntries()
        {
            using (var tmp = new TempDir())
            {
                var log = new Log(tmp.Root, "App");
                log.Write("first");
                log.Write("second");

                // The log file sits in "Logs" under the root passed to the constructor.
                Assert.Equal(Path.Combine(tmp.Root, "Logs"), Path.GetDirectoryName(log.CurrentLogFilePath));
                string text = File.ReadAllText(log.CurrentLogFilePath);
                // Each text entry is written with the prefix "Developer's comments: ", and later
                // entries come after earlier ones.
                int first = text.IndexOf("Developer's comments: first");
                Assert.True(first >= 0);
                Assert.True(text.IndexOf("Developer's comments: second") > first);
            }
        }

        [Fact]
        public void WriteExceptionWritesInnerExceptionFirst()
        {
            using (var tmp = new TempDir())
            {
                var log = new Log(tmp.Root);
                var exc = new InvalidOperationException("outer message", new ArgumentException("inner message"));

                Assert.True(log.Write(exc, "note"));

                string text = File.ReadAllText(log.CurrentLogFilePath);
                int level0 = text.IndexOf("--> 0 Level Exception");
                int inner = text.IndexOf("Exception Type: System.ArgumentException");
                int level1 = text.IndexOf("--> 1 Level Exception");
                int outer = text.IndexOf("Exception Type: System.InvalidOperationException");
                Assert.True(text.IndexOf("Developer's comments: note") >= 0);
                // The innermost exception is written first, as level 0, and its outer exception
                // follows as level 1.
                Assert.True(0 <= level0 && level0 < inner && inner < level1 && level1 < outer);
                Assert.True(text.IndexOf("Exception: inner message") > level0);
                Assert.True(text.IndexOf("Exception: outer message") > level1);
            }
        }

        [Fact]
        public void WriteFailsWhenLogsFolderCannotBeMade()
        {
            using (var tmp = new TempDir())
            {
                // A file named "Logs" blocks creation of the folder, so Write returns false rather
                // than throwing.
                File.WriteAllText(tmp.Path("Logs"), "in the way");

                Assert.False(new Log(tmp.Root).Write(new Exception("lost")));
            }
        }
    }
}
