/*
 * Packs the top-level files of a folder into a zip archive with a salted hash entry for each file,
 * or reopens such an archive and reports whether each file still matches its hash entry. Main
 * picks the mode from the argument count and the verb. Pack reads every file into memory, builds a
 * map from entry name to stream and passes it to ZipManager.CreateArchive. Check lists the
 * archive's entries, pairs each name with name + ".sig" and asks ZipManager.CheckHash about each
 * pair, writing every result to the console and to a Log in the archive's folder. The exit code is
 * 1 for usage or missing-input errors and 0 otherwise, even when a signature is BAD.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BaseLib.Example
{
    /// <summary>
    /// Packs a folder's files with their signatures into an archive, and checks those signatures.
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: BaseLib.Example pack <folder> <archive.zip> <salt> | check <archive.zip> <salt>";
        /// <summary>
        /// Pack and Check must use the same suffix, or Check finds no pairs to verify.
        /// </summary>
        private const string SignatureExtension = ".sig";

        public static int Main(string[] args)
        {
            if (args.Length == 4 && args[0] == "pack")
                return Pack(args[1], args[2], args[3]);
            if (args.Length == 3 && args[0] == "check")
                return Check(args[1], args[2]);
            // Any other argument count or verb ends up here.
            Console.WriteLine(Usage);
            return 1;
        }

        private static int Pack(string folder, string archive, string salt)
        {
            if (!Directory.Exists(folder))
                return Error("folder not found: " + folder);

            var files = new Dictionary<string, MemoryStream>();
            // Only files directly in the folder are packed; subfolders are not searched.
            string[] paths = Directory.GetFiles(folder);
            foreach (string path in paths)
            {
                long length;
                var content = new MemoryStream(FileManager.ReadFileBytes(path, out length));
                string name = Path.GetFileName(path);
                // Dictionary.Add throws on a name it already holds, so a folder with both "a.txt"
                // and "a.txt.sig" stops the pack with an exception.
                files.Add(name, content);
                // The hash entry is computed from the same in-memory content with the given salt,
                // so Check only succeeds with that same salt.
                files.Add(name + SignatureExtension, CodingManager.GetHashAsStream(content, salt));
            }
            ZipManager.CreateArchive(archive, files);

            // The count is of source files; the archive holds two entries for each one.
            Console.WriteLine("{0} files packed into {1}", paths.Length, archive);
            return 0;
        }

        private static int Check(string archive, string salt)
        {
            if (!File.Exists(archive))
                return Error("archive not found: " + archive);

            // GetFullPath comes first so that a bare name such as "a.zip" yields the current
            // folder instead of an empty directory name.
            var log = new Log(Path.GetDirectoryName(Path.GetFullPath(archive)));
            var names = ZipManager.GetAllFilesFromArchive(archive).Keys;
            // Only entries that have a companion "<name>.sig" are checked, in name order. For
            // example, entries a.txt, a.txt.sig and b.txt give one check, for a.txt.
            foreach (string name in names.Where(n => names.Contains(n + SignatureExtension)).OrderBy(n => n))
            {
                // Each pair is checked by reopening the archive from its path.
                bool ok = ZipManager.CheckHash(archive, name, name + SignatureExtension, salt);
                string line = string.Format("{0}: signature {1}", name, ok ? "OK" : "BAD");
                Console.WriteLine(line);
                log.Write(line);
            }

            Console.WriteLine("log: " + log.CurrentLogFilePath);
            return 0;
        }

        private static int Error(string message)
        {
            Console.WriteLine("error: " + message);
            return 1;
        }
    }
}
