/*
 * Holds one COM connection to a Word application and offers the operations the plugin needs on it:
 * attaching to or starting Word, ending the session, managing custom command bars and buttons, and
 * opening or creating documents. The single _WordApp reference is the shared state. BeginSession
 * fills it, EndSession and Release clear it, and the other methods use it, so BeginSession or the
 * constructor that takes an application must come first. The command bar methods go through the
 * WordApp property, which contacts the COM server on each read, while OpenDocument uses the field
 * directly.
 */
using System;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.IO;
using Dravodor.JalmeZo.Reporting;


namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    /// <summary>
    /// Класст для управления сессией подключения к MS Word
    /// </summary>
    public class WinWordSession : IWinWordSession
    {
        /// <summary>
        /// Null means no session is held; Release sets it back to null after releasing the COM
        /// reference.
        /// </summary>
        private Word._Application _WordApp = null;

        public WinWordSession() { }
        public WinWordSession(Word._Application wordApp)
        {
            WordApp = wordApp;
        }

        public Word._Application WordApp
        {
            get
            {
                // Проверка доступности приложения
                if (_WordApp != null)
                {
                    // Reading Name forces a round trip to Word, so a server that has gone away
                    // surfaces here as an exception rather than later on a stale reference; the
                    // value itself is discarded.
                    String approvingString = _WordApp.Name; // Явное обращение к COM-серверу
                }

                return _WordApp;
            }
            private set
            {
                // Only an empty session can be assigned; the constructor is the only caller, and
                // it runs on a fresh instance where the field is still null.
                if (_WordApp != null)
                {
                    throw new Exception("Еще не завершена предыдущая сессия MS-Word");
                }
                _WordApp = value;
            }
        }

        /// <summary>
        /// Запуск MS Word
        /// </summary> 
        public void BeginSession()
        {
            // A session already held is reused, so a second BeginSession call does not start
            // another Word.
            if (_WordApp != null) return;

            // Попытка подключиться к активному экземпляру
            try
            {
                // Attaches to a running Word if one is registered. If that instance is not
                // visible, the reference is released and a new instance is created instead. Any
                // failure in this block is swallowed and left to the next block, including when no
                // Word is running or when the cast gives null, which makes the Visible read throw.
                _WordApp = System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application") as Word._Application;
                // Создание нового экземпляра
                if (_WordApp.Visible == false)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_WordApp);
                    _WordApp = null;
                    _WordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                    // Marks the Normal template as saved, so Word treats it as unchanged when this
                    // instance quits.
                    _WordApp.NormalTemplate.Saved = true;
                }
            }
            catch
            {
            }

            // В случае неудачной попытки подключиться к активному экземпляру создается новый
            try
            {
                // Still null when attaching failed or the first block threw before creation
                // finished; a fresh Word is started then.
                if (_WordApp == null)
                {
                    _WordApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                }
            }
            catch (COMException e)
            {
                // This specific COM error code is reported with the administrator-privileges
                // message. Any other COM failure gets the generic COM message, and both wrap the
                // original exception.
                if (e.ErrorCode == -2147024156) // Бит 29 выставлен 
                {
                    throw new ApplicationException(Resources.RunWithAdministratorPrivilegesText, e);
                }
                throw new ApplicationException(Resources.COMExceptionMessage, e);
            }
        }
        /// <summary>
        /// Завершает сессию COM-сервера Word.
        /// Объект MS-Word закрывается или откреплятся, MS-Word остается в таком состоянии
        /// в котором был до запуска сессии
        /// </summary>
        public void EndSession(bool quit)
        {
            if (_WordApp == null)
                return;

            // With quit false, Word keeps running and only this reference is released; with quit
            // true, Word closes without saving changes.
            if (quit)
                _WordApp.Quit(Word.WdSaveOptions.wdDoNotSaveChanges);

            Release();
        }
        /// <summary>
        /// Объект _WordApp МОЖЕТ существовать работая в другом пользовательском режиме.       
        /// </summary>
        public bool SessionStarted
        {
            get { return (_WordApp != null); }
        }

        /// <summary>
        /// Добавление кастомной панели
        /// </summary>
        public Office.CommandBar AddToolbar(string name)
        {
            Office.CommandBars oCommandBars = WordApp.CommandBars;
            Office.CommandBar oCommandBar = null;

            try
            {
                // The indexer throws ArgumentException when no bar has this name, which is the cue
                // to create one at the top; other exceptions reach the caller.
                oCommandBar = oCommandBars[name];
            }
            catch (ArgumentException)
            {
                // The last argument asks Office for a temporary bar. An existing bar found above
                // is reused without changing its position.
                oCommandBar = oCommandBars.Add(name, Office.MsoBarPosition.msoBarTop, false, true);
            }
            oCommandBar.Visible = true;

            return oCommandBar;
        }

        /// <summary>
        /// Показать панель 
        /// </summary>
        public void ShowToolbar(string name, bool bShow)
        {
            Office.CommandBars oCommandBars = WordApp.CommandBars;
            try
            {
                // A missing bar or any other failure is ignored, so showing or hiding a bar that
                // does not exist does nothing.
                oCommandBars[name].Visible = bShow;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Удаление кастомной панели
        /// </summary>
        public void RemoveToolbar(string name)
        {
            if (WordApp == null)
                return;

            Office.CommandBars oCommandBars = WordApp.CommandBars;
            try
            {
                oCommandBars[name].Delete();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Возвращает ссылку на кнопку панели меню по заголовку
        /// </summary> 
        public Office.CommandBarButton GetButtonByName(Office.CommandBar toolBar, string buttonName)
        {
            // Office collections are 1-based, hence k runs from 1 to Count inclusive. The first
            // control whose caption or tag equals the name is returned.
            for (int k = 1; k <= toolBar.Controls.Count; k++)
            {
                if (toolBar.Controls[k].Caption == buttonName || toolBar.Controls[k].Tag == buttonName)
                {
                    return (Office.CommandBarButton)toolBar.Controls[k];
                }
            }
            return null;
        }

        /// <summary>
        /// Добавление кнопки на панель меню
        /// </summary> 
        public Office.CommandBarButton AddButton(Office.CommandBar toolBar, Office.MsoButtonStyle buttonStyle, string buttonName, Image buttonImage)
        {
            Office.CommandBarButton button = null;
            // An existing button with this caption or tag is returned unchanged, so repeated calls
            // add no duplicates, and the style and image arguments are then ignored.
            if ((button = GetButtonByName(toolBar, buttonName)) != null)
            {
                return button;
            }


            button = (Office.CommandBarButton)toolBar.Controls.Add(Office.MsoControlType.msoControlButton,
               System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

            button.Style = buttonStyle;
            button.Caption = buttonName;

            // The tag copies the name, so GetButtonByName can still find the button if its caption
            // is later changed.
            button.Tag = buttonName;

            if (buttonImage != null)
            {
                // The face is set through the system clipboard, which replaces whatever the user
                // had copied there.
                Clipboard.SetImage(buttonImage);
                button.PasteFace();
            }

            return button;
        }

        public static void _ReleaseCOM(object comObject)
        {
            try
            {
                Marshal.ReleaseComObject(comObject);
            }
            catch (Exception e)
            {
                // A failed release is shown in a message box rather than thrown, so Release still
                // sets the field to null afterwards.
                MessageBox.Show(e.Message);
            }
        }

        public void Release()
        {
            if (_WordApp == null)
                return;

            _ReleaseCOM(_WordApp);
            _WordApp = null;
        }

        public Word.Document OpenDocument(string fileName, bool createNew)
        {
            Word.Document document = null;
            object missing = System.Reflection.Missing.Value; // отсутствует
            // This branch does not use fileName; Word adds a blank document.
            if (createNew) // создание нового документа
            {
                document = _WordApp.Documents.Add(ref missing, ref missing, ref missing, ref missing);
                return document;
            }
            else // открытие существующего
            {
                // Checked before Word is asked, so a missing file gives an ApplicationException
                // with the path instead of a COM error.
                if (!File.Exists(fileName))
                {
                    throw new ApplicationException("Файл не найден:\r" + fileName);
                }
                else
                {
                    // Путь к файлу передается по ссылке, поэтому используется оболочка
                    object pathOfFile = (object)fileName;

                    document = _WordApp.Documents.Open(ref pathOfFile, ref missing, ref missing, ref missing, ref missing,
                                                               ref missing, ref missing, ref missing, ref missing, ref missing,
                                                               ref missing, ref missing, ref missing, ref missing,
                                                               ref missing, ref missing);

                    if (document == null)
                    {
                        throw new ApplicationException("Фатальная ошибка при работе с MS Word!");
                    }
                    return document;
                }
            }
        }
    }
}
