/*
 * Appends timestamped entries to a monthly text file in a Logs folder under the program's log
 * directory. Both Write overloads go through the virtual write. That method creates the folder,
 * then appends a header line, the optional comment and the exception chain built by writeExp.
 * Derived classes can override write, writeExp or getExcMsg to change the format. Write failures
 * are swallowed and reported only as false.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;

namespace BaseLib
{
    public class Log
    {
        protected string ProgramLogDir { get; private set; }
        protected string LogName { get; set; }

        /// <summary>
        /// Имя текущего файла
        /// </summary>
        internal string LogFileName { get { return string.Format("{0}  {1}-{2}", LogName, DateTime.Now.Year, DateTime.Now.Month); } }
        /// <summary>
        /// Имя папки логов
        /// </summary>
        internal static string LogDirName { get { return "Logs"; } }

        /// <summary>
        /// Местоположение папки c логами
        /// </summary>
        public string CurrentLogDirPath { get { return Path.Combine(ProgramLogDir, LogDirName); } }
        /// <summary>
        /// Местоположение текущего файла
        /// </summary>
        public string CurrentLogFilePath { get { return Path.Combine(ProgramLogDir, LogDirName, LogFileName); } }

        /// <summary>
        /// Конструктор
        /// </summary>
        public Log(string programLogDir, string logName = "Log")
        {
            // The directory is only stored here; the Logs folder is created lazily on the first
            // write.
            ProgramLogDir = programLogDir;
            LogName = logName;
        }

        /// <summary>
        /// Запись в журнал программных ошибок
        /// </summary>
        public bool Write(Exception exception, string comments = null)
        {
            return write(exception, ProgramLogDir, comments);
        }

        public void Write(string text)
        {
            // The text is written as the comment line, with no exception, and the success flag is
            // dropped.
            write(null, ProgramLogDir, text);
        }

        /// <summary>
        /// Запись в журнал программных ошибок
        /// </summary>
        protected virtual bool write(Exception exception, string documentsDir, string comments = null)
        {
            // The folder is created under ProgramLogDir, but the file path below uses
            // documentsDir; both public Write overloads pass ProgramLogDir.
            if (!CreateLogDirIfNotExisted()) return false;

            // The file name is LogName, two spaces, the year, a hyphen and the unpadded month,
            // with no extension. For example, LogName "Log" in March gives "Log  <year>-3", so a
            // new file starts each month.
            string fileName = Path.Combine(documentsDir, LogDirName, LogFileName);
            StreamWriter sw = null;
            try
            {
                // The second argument true opens the file for appending, so earlier entries are
                // kept.
                sw = new StreamWriter(fileName, true);

                sw.WriteLine("********** {0} **********", DateTime.Now);

                if (comments != null) sw.WriteLine("Developer's comments: " + comments);

                if (exception != null)
                {
                    // A level header is asked for only when there is an inner exception, so a
                    // single exception is written without one.
                    writeExp(sw, exception, exception.InnerException != null);
                }

                sw.Close();

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (sw != null) sw.Close();
            }
        }

        /// <summary>
        /// Записывает в файл данные об исключении
        /// </summary>
        /// <returns>порядковый номер ошибки</returns>
        protected virtual int writeExp(StreamWriter sw, Exception exc, bool hasInnerExcept = true)
        {
            int num = 0;
            // Inner exceptions are written first and numbered upward. For an outer exception
            // wrapping one inner one, the inner is written as level 0 and the outer as level 1.
            // The recursive call uses the default true, so inner levels always get a header.
            if (exc.InnerException != null) num = writeExp(sw, exc.InnerException) + 1;

            try
            {
                if (hasInnerExcept)
                    sw.WriteLine("--> {0} Level Exception ", num);
                sw.WriteLine("Exception Type: " + exc.GetType().ToString());
                sw.WriteLine("Exception: " + getExcMsg(exc));

                if (exc.Data != null)
                {
                    sw.WriteLine("Additional information: ");
                    // Each Data entry is written as an indented key: value line.
                    foreach (DictionaryEntry de in exc.Data)
                    {
                        sw.WriteLine("  {0}: {1}", de.Key, de.Value);
                    }
                }

                // The label is written even when there is no trace, for example for an exception
                // that was created but never thrown.
                sw.WriteLine("Stack Trace: ");
                if (exc.StackTrace != null)
                {
                    sw.WriteLine(exc.StackTrace);
                    sw.WriteLine();
                }
            }
            catch { }

            return num;
        }

        /// <summary>
        /// Формирует сообщения ошибки
        /// </summary>
        protected virtual string getExcMsg(Exception exc)
        {
            // Override point for the message text; the base uses the message as it is.
            return exc.Message;
        }

        /// <summary>
        /// Создает папку логов, если она не существует
        /// </summary>
        private bool CreateLogDirIfNotExisted()
        {
            try
            {
                string path = Path.Combine(ProgramLogDir, LogDirName);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Открыть папку с файлами журнала
        /// </summary>
        public void OpenLogDir()
        {
            string dir = Path.Combine(ProgramLogDir, LogDirName);

            // A missing log folder is not created here; the call just returns, and errors from the
            // shell are ignored.
            if (!Directory.Exists(dir))
            {
                return;
            }

            try
            {
                Process pr = new Process();
                pr.StartInfo = new ProcessStartInfo(dir);
                pr.Start();
            }
            catch { }
        }
    }
}
