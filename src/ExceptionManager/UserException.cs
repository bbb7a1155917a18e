using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using System.Globalization;
using System.CodeDom;
using System.Windows;
namespace BaseLib.ExceptionManager {
    /// <summary>
    /// Класс исключения, возникающее при некорректном выполнении действий со стороны пользователя.
    /// В данном классе реализована запись в журнал.
    /// </summary>
    public abstract class UserException : ApplicationException {
        private ResourceManager _locRM;

        /// <summary>
        /// Сообщение для журнала
        /// </summary>
        public string LogMsg { get; private set; }

        /// <summary>
        /// Сообщение, которое будет выведено пользователю
        /// </summary>
        public string UserMsg { get; private set; }

        /// <summary>
        /// Действующий журнал в приложении.
        /// Из него определяется, куда будет записаны логи.
        /// </summary>
        public Log ProgLog { get { return AppBase.CurrentApp.ProgLog; } }

        /// <summary>
        /// A constructor.
        /// Needed for exceptions that are only outputs of other exceptions.
        /// </summary>
        /// <param name="innerExcept">Входное исключение</param>
        /// <param name="writeLog">Определяет, есть ли необходимость для записать
        /// сообщение об исключение в журнале.</param>
        public UserException(Exception innerExcept, bool writeLog = true)
            : base(null, innerExcept) {
            // Takes the user text straight from the inner exception; LogMsg stays null, so the log
            // call receives no message.
            UserMsg = innerExcept.Message;
            LogMsg = null;

            if (writeLog)
                write();
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="locResource">Модуль локализации ошибок исключения.
        /// Который использует для определения соответствующего сообщения
        /// по его имени.</param>
        /// <param name="msgName">Имя исключения, которое следует вывести</param>
        /// <param name="innerExcept">Исключение, которое вызывало данную.</param>
        /// <param name="writeLog">Нужно ли записать о нём в журнал?</param>
        public UserException(ResourceManager locResource, string msgName, 
                                Exception innerExcept = null, bool writeLog = true) 
                                : base(null, innerExcept) {
            // Must be set before setMessages, which reads it.
            _locRM = locResource;
            setMessages(new List<string>() { msgName });
            if(writeLog)
                write();
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="locResource">Модуль локализации ошибок исключения.
        /// Который использует для определения соответствующего сообщения
        /// по его имени.</param>
        /// <param name="msgNamesList">Имя исключения, которое следует вывести</param>
        /// <param name="innerExcept">Исключение, которое вызывало данную.</param>
        /// <param name="writeLog">Нужно ли записать о нём в журнал?</param>
        public UserException(ResourceManager locResource, List<string> msgNamesList, 
                                List<string> msgSeparatorsList,
                                Exception innerExcept = null, bool writeLog = true)
                                : base(null, innerExcept) {

            _locRM = locResource;
            setMessages(msgNamesList, msgSeparatorsList);
            if (writeLog)
                write();
        }


        /// <summary>
        /// Установить сообщения для LogMsg и UserMsg из сообщений
        /// указанных ресурсах, в текущей локализации.
        /// </summary>
        /// <param name="msgNames">Имена сообщений в ресурсах</param>
        /// <param name="msgSeparators">Разделители между сообщениями</param>
        private void setMessages(List<string> msgNames, List<string> msgSeparators = null) {
            // Merges names and separators in turn, each part preceded by a space, with the log
            // text in en-US and the user text in the current culture. Once one list runs out, its
            // turns add a single space instead, so the strings keep leading and repeated spaces.
            LogMsg = "";
            UserMsg = "";
            int i = 0, j = 0;

            int sLen = 0;
            if (msgSeparators != null)
                sLen = msgSeparators.Count;

            while (i < msgNames.Count || j < sLen) {
                if (i < msgNames.Count) {
                    // A name that can't be looked up is logged and skipped, so the rest of the
                    // message is still built.
                    try {
                        LogMsg += " " + _locRM.GetString(msgNames[i], new CultureInfo("en-US"));
                        UserMsg += " " + _locRM.GetString(msgNames[i]);
                    }
                    catch (Exception e) {
                        ProgLog.Write(e, "Resource's string '" + msgNames[i] + "' isn't found!");
                    }
                    i++;
                }
                else {
                    LogMsg += " ";
                    UserMsg += " ";
                }

                if (j < sLen) {
                    LogMsg += " " + msgSeparators[j];
                    UserMsg += " " + msgSeparators[j];
                    j++;
                }
                else {
                    LogMsg += " ";
                    UserMsg += " ";
                }
            }
        }


        /// <summary>
        /// Записать сообщение из внуренней ошибки
        /// в переданный журнал
        /// </summary>
        private bool write() {
            // Goes through the app-wide log, so AppBase.CurrentApp must exist when any of these
            // exceptions is created.
            return ProgLog.Write(InnerException, LogMsg);
        }
    }
}
