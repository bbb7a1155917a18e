using System;
using System.IO;
using System.Linq;

namespace BaseLib
{
    /// <summary>
    /// Менеджер для работы с логическими дисками
    /// </summary>
    public static class DriveManager
    {

        #region Файловая система

        /// <summary>
        /// Получить информацию о файловой системе диска в виде строки
        /// </summary>
        /// <param name="filePath">Путь к файлу</param>
        /// <returns>строка типа NTFS, exFAT, FAT, null - если не получилось выполнить запрос</returns>
        public static string GetFileSystemType(string filePath)
        {
            // Gives the root of the path, for example C:\. This matches DriveInfo.Name for local
            // drive letters, but a UNC path finds no drive and gives null.
            string diskName = Directory.GetDirectoryRoot(filePath);

            DriveInfo[] allDrives = DriveInfo.GetDrives();

            // The comparison ignores case, so c:\ matches C:\.
            var driveInfo = allDrives.Where(x => string.Compare(x.Name, diskName, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();

            if (driveInfo == null)
                return null;
            else
                return driveInfo.DriveFormat;
        }
        /// <summary>
        /// Проверка, что файловая система NTFS
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsNTFSFileSystem(string filePath)
        {
            string fileSystemType = GetFileSystemType(filePath);
            // The comparison is case-sensitive. A null result from an unknown drive compares as
            // unequal, so the method returns false.
            return string.Compare(fileSystemType, "NTFS") == 0;
        }

        #endregion
    }
}
