using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace BaseLib
{
    /// <summary>
    /// Работа с архивами
    /// </summary>
    public class ZipManager
    {
        #region Архив из каталога

        /// <summary>
        /// Создать архив из каталога
        /// </summary>
        /// <param name="directoryName">Каталог</param>
        /// <param name="archiveName">Полный путь к создаваемому архиву</param>
        /// <param name="removeSourceDirectory">Удалить исходный каталог</param>
        public static void CreateArchiveFromDir(string directoryName, string archiveName, bool removeSourceDirectory)
        {
            // Recursive zip of the whole directory. A null file filter takes every file.
            FastZip z = new FastZip();
            z.CreateZip(archiveName, directoryName, true, null);
            // The source directory is deleted only after CreateZip returns. If archiving throws,
            // the directory is kept.
            if (removeSourceDirectory)
            {
                if (Directory.Exists(directoryName))
                {
                    Directory.Delete(directoryName, true);
                }
            }
        }

        /// <summary>
        /// Распаковка архива в каталог
        /// </summary>
        /// <param name="zipFileName">Путь к архиву</param>
        /// <param name="targetDir">Целевой каталог</param>
        public static void UnpackToDir(string zipFileName, string targetDir)
        {
            FastZip z = new FastZip();
            // Extracts every entry, because the file filter is null.
            z.ExtractZip(zipFileName, targetDir, null);
        }

        #endregion

        #region Архив из памяти

        /// <summary>
        /// Создать архив (в памяти)
        /// </summary>
        /// <param name="files">Список файлов для добавления</param>
        /// <returns>Возвращается stream архива, init в памяти</returns>
        public static MemoryStream CreateArchiveToMemoryStream(Dictionary<string, MemoryStream> files)
        {

            MemoryStream memoryStream = null;
            ZipOutputStream zipOutputStream = null;
            try
            {
                memoryStream = new MemoryStream();
                // Writes into the memory stream. The finally block clears IsStreamOwner so closing
                // the zip writes the central directory but leaves memoryStream open to be
                // returned.
                zipOutputStream = new ZipOutputStream(memoryStream);

                foreach (var pair in files)
                {
                    ZipEntry entry = new ZipEntry(pair.Key);
                    entry.DateTime = DateTime.Now;
                    zipOutputStream.PutNextEntry(entry);
                    // Each input stream is rewound so it is copied from its start. This leaves the
                    // caller's streams moved to their end.
                    pair.Value.Position = 0;
                    //копируем файл в архив
                    StreamUtils.Copy(pair.Value, zipOutputStream, new byte[4096]);
                    //закрываем запись архива
                    zipOutputStream.CloseEntry();
                }

            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
            finally
            {
                // If the MemoryStream constructor threw, zipOutputStream is still null here and
                // this line raises NullReferenceException.
                zipOutputStream.IsStreamOwner = false;
                zipOutputStream.Close();
            }
            // The result starts at 0 so it can be read or copied straight away.
            memoryStream.Position = 0;
            return memoryStream;

        }

        /// <summary>
        /// Создать архив
        /// </summary>
        /// <param name="archiveName">Полный путь к архиву</param>
        /// <param name="files">Файлы для добавления</param>
        public static void CreateArchive(string archiveName, Dictionary<string, MemoryStream> files)
        {
            // FileMode.Create truncates an existing file. The file is created before the archive
            // is built, so a failure leaves an empty or partial file behind.
            FileStream fs = new FileStream(archiveName, FileMode.Create);
            MemoryStream archiveStream = null;
            try
            {
                archiveStream = CreateArchiveToMemoryStream(files);

                archiveStream.CopyTo(fs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                fs.Close();
                if (archiveStream != null)
                    archiveStream.Close();
            }

        }

        /// <summary>
        /// Получить файл из архива
        /// </summary>
        /// <param name="archiveName"></param>
        /// <param name="fileName"></param>
        /// <param name="searchByOnlyName">Искать только по имени файла (не путь)</param>
        /// <returns></returns>
        public static MemoryStream GetFileFromArchive(string archiveName, string fileName, bool searchByOnlyName = true)
        {
            // Returns null when no file entry matches.
            ZipFile zf = null;
            MemoryStream memStream = null;
            try
            {
                FileStream fs = File.OpenRead(archiveName);
                zf = new ZipFile(fs);
                memStream = GetFileFromZipFile(fileName, zf, searchByOnlyName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (zf != null)
                {
                    // Ownership is handed over so that Close also closes the FileStream opened
                    // above, which has no other reference.
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }

            }
            return memStream;
        }

        /// <summary>
        /// Получить файл из архива, находящегося в потоке
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="fileName"></param>
        /// <param name="searchByOnlyName">Искать только по имени (не путь)</param>
        /// <returns></returns>
        public static MemoryStream GetFileFromArchiveInStream(Stream stream, string fileName, bool searchByOnlyName = true)
        {
            ZipFile zf = null;
            MemoryStream memStream = null;
            try
            {
                zf = new ZipFile(stream);
                memStream = GetFileFromZipFile(fileName, zf, searchByOnlyName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (zf != null)
                {
                    // Closing the zip here also closes the caller's stream, so the caller cannot
                    // use it afterwards.
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }

            }
            return memStream;

        }


        /// <summary>
        /// Returns the first matching file entry as a stream positioned at 0, or null. Matching is
        /// case-sensitive. When searchByOnlyName is true, entries with the same file name in
        /// different folders are matched in archive order.
        /// </summary>
        private static MemoryStream GetFileFromZipFile(string fileName, ZipFile zf, bool searchByOnlyName)
        {
            MemoryStream memStream = null;
            foreach (ZipEntry zipEntry in zf)
            {
                // Ignore directories
                if (!zipEntry.IsFile)
                {
                    continue;
                }

                // Полный путь с учетом директорий
                var zipFileName = zipEntry.Name;
                // Только имя файла
                if (searchByOnlyName)
                    zipFileName = Path.GetFileName(zipFileName);

                if (zipFileName == fileName)
                {
                    memStream = new MemoryStream();
                    byte[] buffer = new byte[4096]; // 4K is optimum
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    StreamUtils.Copy(zipStream, memStream, buffer);
                    memStream.Position = 0;
                    break;
                }

            }
            return memStream;
        }

        #endregion

        #region Получить файлы из архива

        /// <summary>
        /// Получить файлы из архива
        /// </summary>
        /// <param name="archiveName"></param>
        public static Dictionary<string, MemoryStream> GetAllFilesFromArchive(string archiveName)
        {
            // The FileStream is closed here. GetAllFilesFromStream leaves it open on purpose, so
            // this method owns it.
            Dictionary<string, MemoryStream> memStreams = null;
            FileStream fs = null;
            try
            {
                fs = File.OpenRead(archiveName);
                memStreams = GetAllFilesFromStream(fs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return memStreams;
        }

        /// <summary>
        /// Получить файлы из подархива
        /// </summary>
        /// <param name="archiveName"></param>
        /// <param name="subArchiveName"></param>
        /// <returns></returns>
        public static Dictionary<string, MemoryStream> GetAllFilesFromSubArchive(string archiveName, string subArchiveName)
        {
            Dictionary<string, MemoryStream> memStreams = null;
            ZipFile zf = null;
            try
            {
                // The FileStream is owned by the ZipFile and is closed with it in the finally
                // block.
                FileStream fs = File.OpenRead(archiveName);
                zf = new ZipFile(fs);
                foreach (ZipEntry zipEntry in zf)
                {
                    // Ignore directories
                    if (!zipEntry.IsFile)
                    {
                        continue;
                    }

                    var zipFileName = zipEntry.Name;
                    zipFileName = Path.GetFileName(zipFileName);

                    // Only the first entry with this file name is opened as a nested archive. If
                    // none is found, the method returns null, not an empty dictionary.
                    if (zipFileName == subArchiveName)
                    {
                        Stream archiveStream = zf.GetInputStream(zipEntry);
                        MemoryStream ms = new MemoryStream();
                        // The nested archive is buffered in memory first, because ZipFile needs a
                        // seekable stream and a zip entry stream is not seekable.
                        archiveStream.CopyTo(ms);
                        ms.Position = 0;
                        memStreams = GetAllFilesFromStream(ms);
                        ms.Close();
                        archiveStream.Close();
                        break;

                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }

            }
            return memStreams;
        }

        /// <summary>
        /// Получить все файлы из архива
        /// </summary>
        /// <param name="archiveStream"></param>
        /// <returns></returns>
        private static Dictionary<string, MemoryStream> GetAllFilesFromStream(Stream archiveStream)
        {
            // Entries are keyed by file name only. A later file whose name is already taken, in
            // another folder, is keyed by its full path in the archive.
            Dictionary<string, MemoryStream> memStreams = new Dictionary<string, MemoryStream>();
            ZipFile zf = null;
            try
            {
                zf = new ZipFile(archiveStream);
                foreach (ZipEntry zipEntry in zf)
                {
                    // Ignore directories
                    if (!zipEntry.IsFile)
                    {
                        continue;
                    }

                    // Полный путь с учетом директорий
                    var zipFileName = zipEntry.Name;
                    // Только имя файла
                    zipFileName = Path.GetFileName(zipFileName);
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    MemoryStream memStream = new MemoryStream();
                    byte[] buffer = new byte[4096]; // 4K is optimum
                    StreamUtils.Copy(zipStream, memStream, buffer);
                    memStream.Position = 0;
                    memStreams.Add(memStreams.ContainsKey(zipFileName) ? zipEntry.Name : zipFileName, memStream);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (zf != null)
                {
                    // The caller keeps ownership of archiveStream and closes it.
                    zf.IsStreamOwner = false; // Underlying stream stays open
                    zf.Close(); // Ensure we release resources
                }

            }
            return memStreams;

        }

        /// <summary>
        /// Получить имена всех файлов из архива по папке
        /// </summary>
        /// <param name="archiveName"></param>
        /// <param name="folderName">Только без root папки, например, innerFolder/classificators</param>
        /// <returns></returns>
        public static List<string> GetAllFilesFromDirectoryInArchive(string archiveName, string folderName)
        {
            List<string> fileNames = new List<string>();
            FileStream fs = null;
            try
            {
                fs = File.OpenRead(archiveName);
                ZipFile zf = null;
                try
                {
                    zf = new ZipFile(fs);
                    foreach (ZipEntry zipEntry in zf)
                    {
                        // Ignore directories
                        if (!zipEntry.IsFile)
                        {
                            continue;
                        }

                        // Полный путь с учетом директорий
                        var zName = zipEntry.Name;
                        // Path.GetDirectoryName gives '\' on Windows, so both names are compared
                        // with '/', and folderName may use either separator. Subfolders are not
                        // included.
                        var dName = Path.GetDirectoryName(zName);
                        if (dName.Replace('\\', '/') == folderName?.Replace('\\', '/'))
                        {
                            var fileName = Path.GetFileName(zName);
                            fileNames.Add(fileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (zf != null)
                    {
                        // Ownership stays with fs, which the outer finally block closes.
                        zf.IsStreamOwner = false;
                        zf.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return fileNames;
        }

        #endregion

        #region Архив из файлов

        /// <summary>
        /// Создать архив. Файлы jn и nlr лучше не сжимать, поскольку получается еще больше весят!!!
        /// </summary>
        /// <param name="newArchivePathName"></param>
        /// <param name="files"></param>
        public static void CreateArchiveFromFiles(string newArchivePathName, List<string> files)
        {
            FileStream fs = null;
            ZipOutputStream zipOutputStream = null;
            try
            {
                // File.Create overwrites an existing archive at this path.
                fs = File.Create(newArchivePathName);
                zipOutputStream = new ZipOutputStream(fs);
                foreach (var file in files)//добавим в архив все файлы
                {
                    var fileName = Path.GetFileName(file);
                    // Entries are named by file name only. Two input files with the same name end
                    // up as duplicate entries.
                    ZipEntry entry = new ZipEntry(fileName);
                    entry.DateTime = DateTime.Now;
                    zipOutputStream.PutNextEntry(entry);
                    //определяем буфер для считывания входного файла
                    byte[] buffer = new byte[4096];
                    using (FileStream baseFileStream = File.OpenRead(file))
                        //копируем файл в архив
                        StreamUtils.Copy(baseFileStream, zipOutputStream, buffer);
                    //закрываем запись архива
                    zipOutputStream.CloseEntry();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (zipOutputStream != null)
                {
                    // Ownership is handed over so fs is closed with the zip. If File.Create
                    // throws, there is nothing to close.
                    zipOutputStream.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zipOutputStream.Close(); // Ensure we release resources
                }
            }
        }


        #endregion

        #region Архивы с подписью


        /// <summary>
        /// Проверить контрольную сумму архива
        /// </summary>
        /// <param name="archivePath">Путь к архиву</param>
        /// <param name="fileName">Файл для проверки контрольной суммы в архиве</param>
        /// <param name="hashFileName">Файл хеша</param>
        /// <param name="salt">Симметричный ключ</param>
        /// <returns></returns>
        public static bool CheckHash(string archivePath, string fileName, string hashFileName, string salt)
        {
            // Returns false if the hash file or the checked file is missing, and on any exception,
            // which is logged instead of rethrown.
            bool isCorrectHash = false;
            MemoryStream checkingHashStream = null;
            MemoryStream checkingStream = null;
            try
            {
                //загружаем файл контрольной суммы
                checkingHashStream = GetFileFromArchive(archivePath, hashFileName);
                // Both entries are looked up by file name only, so the first entry with that name
                // anywhere in the archive is used.
                if (checkingHashStream != null)
                {
                    //полученный хэш, который предстоит проверить
                    var checkingHash = checkingHashStream.ToArray();
                    // извлекаем проверяемый файл
                    checkingStream = GetFileFromArchive(archivePath, fileName);
                    if (checkingStream == null)
                        return false;
                    //проверяем контрольную сумму извлеченного файла
                    isCorrectHash = CodingManager.CheckHash(checkingStream, salt, checkingHash);
                }
            }
            catch (Exception ex)
            {
                //в случае исключительной ситуации делаем отметку в журнале 
                //и помечаем проверку как некорректную
                AppManager.WriteLog(ex);
            }
            finally
            {
                if (checkingHashStream != null) checkingHashStream.Close();
                if (checkingStream != null) checkingStream.Close();
            }
            return isCorrectHash;
        }

        #endregion

    }
}
