using Microsoft.Win32;
using System.Windows.Forms;

#pragma warning disable 1591
namespace BaseLib {
    /// <summary>
    /// Менеджер для выбора папок и файлов
    /// </summary>
    public static class FileDialogManager {
        /// <summary>
        /// Открыть файл
        /// </summary>
        /// <param name="defaultFileExtension">Расширение файла</param>
        /// <param name="defaultFileName">Наименование файла</param>
        /// <param name="fileType">Описание файла</param>
        /// <returns>Полный путь к выбранному файлу. Если ничего не выбрано, то null.</returns>
        public static string ChooseFileForOpening(string defaultFileExtension, string defaultFileName = null, string fileType = null) {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.FileName = defaultFileName;
            dialog.DefaultExt = defaultFileExtension;
            if(fileType != null)
                fileType = string.Format("{0} ", fileType);
            // For example, type "Text" and extension "txt" give the filter "Text (*.txt)|*.txt".
            // With a null type, only "(*.txt)" is shown.
            dialog.Filter = string.Format("{0}(*.{1})|*.{1}", fileType, dialog.DefaultExt);
            var dialogResult = dialog.ShowDialog();
            // The WPF dialog returns bool?; both null and false mean it was cancelled.
            if (dialogResult == null || (!(bool)dialogResult))
                return null;
            return dialog.FileName;
        }

        /// <summary>
        /// Сохранить файл
        /// </summary>
        /// <param name="defaultFileExtension">Расширение файла</param>
        /// <param name="defaultFileName">Наименование файла</param>
        /// <param name="fileType">Описание файла</param>
        /// <returns>Полный путь к выбранному файлу. Если ничего не выбрано, то null.</returns>
        public static string ChooseFileForSaving(string defaultFileExtension, string defaultFileName = null, string fileType = null) {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.FileName = defaultFileName;
            dialog.DefaultExt = defaultFileExtension;
            if (fileType != null)
                fileType = string.Format("{0} ", fileType);
            // Built the same way as in the open dialog.
            dialog.Filter = string.Format("{0}(*.{1})|*.{1}", fileType, dialog.DefaultExt);
            var dialogResult = dialog.ShowDialog();
            if (dialogResult == null || (!(bool)dialogResult))
                return null;
            return dialog.FileName;
        }

        /// <summary>
        /// Выбрать папку
        /// </summary>
        /// <param name="defaultFolderPath">Папка по умолчанию</param>
        /// <param name="showNewFolderButton">Показавать кнопку появления новой папки?</param>
        /// <param name="description">Описание. Отображается внутри диалога в заголовке.</param>
        /// <returns>Выбранная папка</returns>
        public static string ChooseDirectory(string defaultFolderPath, bool showNewFolderButton, string description = null) {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (defaultFolderPath != null)
                folderBrowserDialog.SelectedPath = defaultFolderPath;
            folderBrowserDialog.ShowNewFolderButton = showNewFolderButton;
            folderBrowserDialog.Description = description;
            // Any result other than OK, including cancel, returns null.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                return folderBrowserDialog.SelectedPath;
            }
            return null;
        }
    }
}
#pragma warning restore 1591
