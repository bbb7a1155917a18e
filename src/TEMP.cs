/*
 * Manages a named folder under the user's TEMP directory: the constructor creates it, optionally
 * wiping an existing one, and instance methods write files into it or delete it with its contents.
 */
using System;
using System.IO;

namespace BaseLib
{
    public class TEMP
    {
        /// <summary>
        /// Read once from the user-level environment target, not the process environment.
        /// </summary>
        public static readonly string TMP_DIR = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User);

        public string DirName { get; protected set; }

        public TEMP(string directoryName, bool IsRecreateIfExisted)
        {
            this.DirName = TEMP.CreateDirInTemp(directoryName, IsRecreateIfExisted);
        }

        public static string CreateDirInTemp(string tempDirectoryName, bool IsRecreateIfExisted)
        {
            string tmpDirWithTempDirName = Path.Combine(TMP_DIR, tempDirectoryName);

            // Recreating deletes the folder recursively, contents included, before it is made
            // anew.
            if (IsRecreateIfExisted && Directory.Exists(tmpDirWithTempDirName))
                Directory.Delete(tmpDirWithTempDirName, true);

            if (!Directory.Exists(tmpDirWithTempDirName))
                Directory.CreateDirectory(tmpDirWithTempDirName);

            return tmpDirWithTempDirName;
        }

        /// <summary>
        /// Returns true even when the folder was already gone; deletion errors are logged and
        /// turned into false rather than thrown.
        /// </summary>
        public bool Remove()
        {
            try
            {
                if (Directory.Exists(this.DirName))
                    Directory.Delete(this.DirName, true);

                return true;
            }
            catch (Exception e)
            {
                AppManager.WriteLog(e, String.Format("Error in deleting directory: {0}", DirName));
                return false;
            }
        }

        public string CreateTmpFile(string FileName, byte[] fileData)
        {
            string fullFilePath = Path.Combine(this.DirName, FileName);

            FileStream fs = null;
            try
            {
                // FileMode.Create overwrites an existing file of the same name; write errors
                // propagate after finally closes the stream.
                fs = new FileStream(fullFilePath, FileMode.Create);
                fs.Write(fileData, 0, fileData.Length);

                return fullFilePath;
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        public static string CreateTmpFile(string FileName, byte[] fileData, string ContainerFolderName)
        {
            TEMP tmp = new TEMP(ContainerFolderName, false);
            return tmp.CreateTmpFile(FileName, fileData);
        }
    }
}
