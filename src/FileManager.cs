/*
 * Static helpers for working with files. They read files and streams into byte arrays, write byte
 * arrays and streams to files, and open files or folders through the shell, falling back to the
 * rundll32 Open With dialog when the shell start throws. Other helpers grant the built-in Users
 * group access to files and folders, move files and clear directories. OpenTMPFile and
 * Process_Exited work as a pair: the temporary file is deleted when the launched process exits.
 * The *_RunAsAdmin methods pass the work to a separate executable started elevated, and treat exit
 * code 0 as success. Many methods log failures and return false, while others let exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;
using System.Windows;

namespace BaseLib
{
    public class FileManager
    {
        /// <summary>
        /// Default size cap for ReadFileBytes: 512 × 1024 × 1024 bytes.
        /// </summary>
        private const long MaxLengthFileToRead = 536870912; //512 МБ

        public static byte[] StreamToByte(Stream stream)
        {
            //стрим обязательно нужно сбросить на исходную позицию (скорее всего она уже не будет равна 0)
            stream.Position = 0;
            // The stream must be seekable because its position is reset first. It is copied in 16
            // KB chunks until Read returns 0, and the collected bytes are returned.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// FileLength is set even when the data is not returned: a file larger than MaxLengthFile
        /// gives null. Errors opening the file go to the caller, and the stream is closed in
        /// finally.
        /// </summary>
        public static Byte[] ReadFileBytes(string File, out long FileLength, long MaxLengthFile = MaxLengthFileToRead)
        {
            Byte[] FileData;

            FileStream Fs = null;
            try
            {
                //Получаем размер файла
                Fs = new FileStream(File, FileMode.Open, FileAccess.Read);
                FileLength = Fs.Length;

                //Защита для чтения данных больше 512 Мб
                if (FileLength > MaxLengthFile)
                    return null;

                //Читаем файл
                FileData = new Byte[FileLength];
                Fs.Read(FileData, 0, (int)FileLength);
            }
            finally { if (Fs != null) Fs.Close(); }

            return FileData;
        }

        public static void OpenTMPFile(string fileName)
        {
            // EnableRaisingEvents must be set before Start, or Exited never fires and the
            // temporary file is never deleted by Process_Exited.
            Process pr = new Process();
            pr.EnableRaisingEvents = true;
            pr.Exited += (sender, e) => Process_Exited(fileName);

            try
            {
                pr.StartInfo = new ProcessStartInfo(fileName);
                pr.Start();
            }
            catch
            {
                // Used when starting with the file's association throws, for example when no
                // program is registered. The Open With dialog lets the user choose a program.
                // Failure here is only logged.
                try
                {
                    ProcessStartInfo Inf = new ProcessStartInfo("rundll32.exe", String.Format("shell32.dll,OpenAs_RunDLL {0}", fileName));
                    pr.StartInfo = Inf;
                    pr.Start();
                }
                catch (Exception ex) { AppManager.WriteLog(ex, String.Format("Openning fo view of temp file \"{0}\" is failed!", fileName)); }
            }
        }

        public static void OpenFile(string fileName, EventHandler onProcessExitedMethod = null)
        {
            // Works like OpenTMPFile but deletes nothing, and the optional handler is attached to
            // Exited. An exception from the rundll32 fallback goes to the caller.
            Process pr = new Process();
            pr.EnableRaisingEvents = true;
            if (onProcessExitedMethod != null)
                pr.Exited += onProcessExitedMethod;

            try
            {
                pr.StartInfo = new ProcessStartInfo(fileName);
                pr.Start();
            }
            catch
            {
                ProcessStartInfo Inf = new ProcessStartInfo("rundll32.exe", String.Format("shell32.dll,OpenAs_RunDLL {0}", fileName));
                pr.StartInfo = Inf;
                pr.Start();
            }
        }

        private static void Process_Exited(string fileName)
        {
            try
            {
                // Deletes the opened temp file, also after the rundll32 fallback.
                File.Delete(fileName);
            }
            catch (Exception ex) { AppManager.WriteLog(ex, String.Format("Deleting of temp file \"{0}\" is failed!", fileName)); }
        }

        public static void OpenFolder(string fileName)
        {
            // A path that is not an existing file, such as a folder path, is handed to the shell
            // as it is. For an existing file, its containing folder is opened instead.
            if (!File.Exists(fileName))
                OpenFile(fileName, null);
            else OpenFile(Path.GetDirectoryName(fileName), null);
        }

        public static void CreateFile(string fileNameWithPath, byte[] fileData)
        {
            FileStream fs = null;

            try
            {
                // FileMode.Create makes a new file or truncates an existing one. A null fileData
                // throws after the file is created, and the exception goes to the caller once the
                // stream is closed.
                fs = new FileStream(fileNameWithPath, FileMode.Create);
                fs.Write(fileData, 0, fileData.Length);
            }
            finally { if (fs != null) fs.Close(); }
        }

        public static bool CreateFile_WithCatchingEx(string fileNameWithPath, byte[] fileData)
        {
            FileStream fs = null;

            try
            {
                // Same write as CreateFile, but any failure is logged and reported as false
                // instead of thrown.
                fs = new FileStream(fileNameWithPath, FileMode.Create);
                fs.Write(fileData, 0, fileData.Length);
                return true;
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, String.Format("Creating of file \"{0}\" failed!", fileNameWithPath));
                return false;
            }
            finally { if (fs != null) fs.Close(); }
        }

        public static bool CreatePublicFolder(string folderPath)
        {
            // An existing folder returns true at once and its permissions are left unchanged.
            if (Directory.Exists(folderPath)) return true;

            try
            {
                SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                DirectoryInfo directoryInfo = Directory.CreateDirectory(folderPath);
                bool modifiedReadOnly;
                DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
                // The Modify rule for the built-in Users group is inherited by subfolders and
                // files. InheritOnly means it applies to those children but not to the folder
                // entry itself.
                AccessRule accessRule = new FileSystemAccessRule(securityIdentifier, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.InheritOnly, AccessControlType.Allow);

                directorySecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out modifiedReadOnly);
                // The changed rules take effect only once they are written back here.
                directoryInfo.SetAccessControl(directorySecurity);

                return true;
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, String.Format("Creating public folder \"{0}\" failed!", folderPath));
                return false;
            }
        }

        public static bool ReplaceFile(string filePath, string newDir)
        {
            try
            {
                // Moves the file into newDir under the same name. For example, C:\a\x.txt with
                // newDir C:\b becomes C:\b\x.txt.
                if (!Directory.Exists(newDir)) Directory.CreateDirectory(newDir);
                string newFileName = Path.Combine(newDir, Path.GetFileName(filePath));
                // The paths are compared case-insensitively; if they are the same, the file is
                // already in place and counts as success.
                if (String.Compare(filePath, newFileName, true) == 0) return true;
                // File.Move fails when the destination exists, so an old file of the same name is
                // deleted first.
                if (File.Exists(newFileName)) File.Delete(newFileName);
                File.Move(filePath, newFileName);
                return true;
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, String.Format("Replecing  of file \"{0}\" to directory {1} is failed!", filePath, newDir));
                return false;
            }
        }

        /// <summary>
        /// Устанавливает полный доступ к файлу для всех пользователей
        /// </summary>
        public static bool SetFullAccessForFile(string fileName, bool writeToLog = true)
        {
            // A missing file gives false without an exception. When it exists, a FullControl allow
            // rule for the built-in Users group is added to its current rules. writeToLog switches
            // both the success and the failure log entries.
            if (!File.Exists(fileName))
            {
                if (writeToLog) AppManager.WriteLog(String.Format("File {0} is not exist! Can't change access!", fileName));
                return false;
            }

            try
            {
                SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                FileSecurity fileSecurity = File.GetAccessControl(fileName);
                fileSecurity.AddAccessRule(new FileSystemAccessRule(securityIdentifier, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(fileName, fileSecurity);

                if (writeToLog) AppManager.WriteLog(String.Format("Access changing for file {0} is successfull.", fileName));
                return true;
            }
            catch (Exception ex)
            {
                if (writeToLog) AppManager.WriteLog(ex, String.Format("Access changing for file {0} is failed!", fileName));
                return false;
            }
        }

        /// <summary>
        /// Устанавливает полный доступ к файлу для всех пользователей
        /// </summary>
        public static bool SetFullAccessForFile_RunAsAdmin(string fileName, int adminTaskManagerMethod, string assemblyPath)
        {
            // The arguments are the method number followed by the quoted path, for example 3
            // "C:\f.txt". What the number selects is decided by the executable at assemblyPath.
            string args = String.Format("{0} \"{1}\"", adminTaskManagerMethod, fileName);
            bool res = RunAdminTaskManager(args, assemblyPath);
            if (res) AppManager.WriteLog(String.Format("Access changing for {0} is successfull.", fileName));
            else AppManager.WriteLog(String.Format("Access changing for {0} is failed!", fileName));
            return res;
        }

        /// <summary>
        /// Устанавливает полный доступ к файлу для всех пользователей
        /// </summary>
        public static bool SetFullAccessForFiles_RunAsAdmin(string file1, string file2, int adminTaskManagerMethod, string assemblyPath)
        {
            // Same as the single-file variant, with both paths quoted in order. One result covers
            // both files, so a failure doesn't say which file failed.
            string args = String.Format("{0} \"{1}\" \"{2}\"", adminTaskManagerMethod, file1, file2);
            bool res = RunAdminTaskManager(args, assemblyPath);
            if (res) AppManager.WriteLog(String.Format("Access changing for {0}, {1} is successfull.", file1, file2));
            else AppManager.WriteLog(String.Format("Access changing for some files from {0}, {1} is failed!", file1, file2));
            return res;
        }

        private static bool RunAdminTaskManager(string args, string assemblyPath)
        {
            try
            {
                // The runas verb asks for elevation. The call blocks until the launched process
                // exits, and only exit code 0 counts as success. A declined elevation prompt or a
                // missing executable throws, which is logged as false.
                ProcessStartInfo procInf = new ProcessStartInfo(assemblyPath, args);
                procInf.Verb = "runas";
                procInf.WindowStyle = ProcessWindowStyle.Hidden;
                Process proc = Process.Start(procInf);
                proc.WaitForExit();
                return proc.ExitCode == 0;
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, "Can't to run as admin (For set full access for file):  " + assemblyPath);
                return false;
            }
        }

        /// <summary>
        /// Создает файл из потока (удаляет старый файл, если потребуется)
        /// </summary>
        public static void CreateFileFromStream(string fileName, MemoryStream ms)
        {
            // CopyTo starts at the memory stream's current position, so a stream that was just
            // written must be rewound by the caller. Both the file and ms are closed in finally,
            // so ms can't be used afterwards. Errors are rethrown to the caller.
            FileStream buffFileStream = new FileStream(fileName, FileMode.Create);
            
                try
                {
                    ms.CopyTo(buffFileStream);
                }
                catch (Exception err)
                {
                    throw err;
                }
            finally
            {
                buffFileStream.Close();
                if (ms != null) ms.Close();
            }
        }

        /// <summary>
        /// Удалить файлы и подкаталоги из указанного каталога
        /// </summary>
        public static void ClearDirectory(string dirName)
        {
            // A missing directory is ignored. Subfolders are deleted recursively, then the files;
            // the directory itself stays. The first entry that can't be deleted throws, and the
            // entries after it are left in place.
            if (!Directory.Exists(dirName)) return;

            string[] dirs = Directory.GetDirectories(dirName); // все подкаталоги из текущего каталога 
            foreach (string d1 in dirs) // все подкаталоги из текущего каталога
            {
                Directory.Delete(d1, true);
            }

            dirs = Directory.GetFiles(dirName); // все файлы из текущего каталога
            foreach (string f1 in dirs)
            {
                File.Delete(f1);
            }
        }

        public static bool DeleteFile(string fileName)
        {
            try
            {
                // File.Delete raises no error for a missing file in an existing folder, so that
                // case returns true.
                File.Delete(fileName);
                return true;
            }
            catch (Exception ex)
            {
                AppManager.WriteLog(ex, "Can't to delete file: " + fileName);
                return false;
            }
        }
    }
}
