/*
 * Places temporary files under a Mariner subfolder of the temp directory that the TEMP base class
 * supplies. CreateTmpFile opens the container folder without recreating it and strips characters
 * that are invalid in file or path names. It substitutes a random name when only the extension
 * remains, then passes the write to the instance method.
 */
using System.IO;
using System.Text.RegularExpressions;
#pragma warning disable 1591
namespace BaseLib {
    public class TEMP_MARINER : TEMP {
        public static readonly string PROG_DIR_NAME = "Mariner";
        public static readonly string TMP_PROG_DIR = Path.Combine(TMP_DIR, PROG_DIR_NAME);
        public TEMP_MARINER(string subDirectoryName, bool IsRecreateIfExisted) : 
            base(Path.Combine(PROG_DIR_NAME, subDirectoryName), IsRecreateIfExisted) { }
        public static string CreateTmpFile(string FileName, byte[] fileData, string ContainerFolderName) {
            TEMP_MARINER temp = new TEMP_MARINER(ContainerFolderName, false);
            var invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            var regex = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
            FileName = regex.Replace(FileName, "");
            // Example: "?.pdf" becomes ".pdf", whose name part is empty, so a random base name is
            // used and ".pdf" is kept.
            if(string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(FileName)))
                FileName = string.Format("{0}{1}", Path.GetFileNameWithoutExtension(Path.GetRandomFileName()),
                    Path.GetExtension(FileName));
            return temp.CreateTmpFile(FileName, fileData);
        }
    }
}
#pragma warning restore 1591
