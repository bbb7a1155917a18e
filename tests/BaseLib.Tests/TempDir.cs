using System;
using System.IO;

namespace BaseLib.Tests
{
    /// <summary>
    /// A temporary folder for one test, removed with everything in it on Dispose.
    /// </summary>
    public sealed class TempDir : IDisposable
    {
        public readonly string Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BaseLibTests-" + Guid.NewGuid().ToString("N"));

        public TempDir() { Directory.CreateDirectory(Root); }

        public string Path(string name) { return System.IO.Path.Combine(Root, name); }

        public string Dir(string name) { return Directory.CreateDirectory(Path(name)).FullName; }

        public void Dispose() { if (Directory.Exists(Root)) Directory.Delete(Root, true); }
    }
}
