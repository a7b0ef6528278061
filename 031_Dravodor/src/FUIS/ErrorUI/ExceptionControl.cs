/*
 * Shows an exception in a read-only rich text box in two stages. Setting Exception, or loading the
 * control outside the designer, runs _UpdateState: it clears the text and writes only the message
 * in a 10-point font, shows the expand button and hides the tool strip. ShowDetailedInformation
 * then appends a heading, the chain of messages, operating system and application data and the
 * full exception dump. It also swaps the expand button for the tool strip, whose copy button puts
 * all of the text on the clipboard. A flag makes the detailed block appear once per shown
 * exception, and _UpdateState resets that flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.ErrorUI
{
    /// <summary>
    /// Контрол, предназначенный для вывода на экран информации об исключении.
    /// </summary>
    public partial class ExceptionControl : UserControl
    {
        /// <summary>
        /// Set only after the whole detailed block has been appended. _UpdateState clears it
        /// together with the text, so a newly assigned exception can be expanded again, while a
        /// second expand of the same one returns at once.
        /// </summary>
        private bool _ДетальнаяИнформацияБылаПоказана;
        private Exception _Исключение;

        /// <summary>
        /// Конструктор контрола.
        /// </summary>
        public ExceptionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Исключение, информация о котором будет отображена в контроле.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Exception Exception
        {
            get { return _Исключение; }
            set
            {
                // Assigning the instance that is already shown does nothing, so an expanded view
                // is not reset back to the short message.
                if (ReferenceEquals(_Исключение, value))
                    return;

                _Исключение = value;
                _UpdateState();
            }
        }

        /// <summary>
        /// Дополнительно отображает элементы, содержащие техническую информацию об исключении.
        /// </summary>
        public void ShowDetailedInformation()
        {
            if (_ДетальнаяИнформацияБылаПоказана)
                return;

            using (new SystemWaitCursor())
            {
                // Layout is suspended so that hiding the button and showing the tool strip cause a
                // single relayout, in the finally block.
                SuspendLayout();
                try
                {
                    _DetailedInformationButton.Hide();
                    ToolStrip.Show();

                    // The three line breaks separate the short message written by _UpdateState
                    // from the detailed block.
                    _RichTextBox.AppendText(Environment.NewLine);
                    _RichTextBox.AppendText(Environment.NewLine);
                    _RichTextBox.AppendText(Environment.NewLine);

                    // At the end of the text the selection font is the 10-point font set by
                    // _UpdateState. Only its family, charset and vertical flag are reused here, to
                    // build the 12-point heading font.
                    var font = _RichTextBox.SelectionFont;
                    using (var fontHeading = new Font(font.FontFamily, 12, FontStyle.Regular, GraphicsUnit.Point, font.GdiCharSet, font.GdiVerticalFont))
                        _RichTextBox.SelectionFont = fontHeading;
                    _RichTextBox.SelectionColor = Color.Red;
                    _RichTextBox.AppendText(Properties.LocalizableResources.DetailedInformation); //! Подробная информация
                    _RichTextBox.AppendText(Environment.NewLine);
                    _RichTextBox.AppendText(Environment.NewLine);

                    _ЗаписатьЗаголовокВТекстеИнформации(Properties.LocalizableResources.ErrorStack, true); //! Трассировка исключения
                    // The message chain goes on one line. For an exception with two nested inner
                    // exceptions the text reads "A ---> B ---> C", with each arrow in bold and
                    // each message in the regular font.
                    _RichTextBox.AppendText(_Исключение.Message);
                    {
                        var innerException = Exception.InnerException;
                        // The bold font is created only when there is at least one inner
                        // exception. The empty using block below disposes it, and a using block on
                        // null does nothing.
                        Font boldFont = null;
                        while (innerException != null)
                        {
                            if (boldFont == null)
                                boldFont = new Font(font, FontStyle.Bold);
                            _RichTextBox.SelectionFont = boldFont;
                            _RichTextBox.AppendText(" ---> ");
                            _RichTextBox.SelectionFont = font;
                            _RichTextBox.AppendText(innerException.Message);

                            innerException = innerException.InnerException;
                        }
                        using (boldFont) { }
                        _RichTextBox.AppendText(Environment.NewLine);

                        // The separator is centred, and the previous alignment is restored
                        // afterwards so that the sections that follow keep their original
                        // alignment.
                        var alignment = _RichTextBox.SelectionAlignment;
                        _RichTextBox.SelectionAlignment = HorizontalAlignment.Center;
                        _RichTextBox.AppendText(@"__ __ __ __ __ __ __");
                        _RichTextBox.AppendText(Environment.NewLine);
                        _RichTextBox.SelectionAlignment = alignment;
                        _RichTextBox.AppendText(Environment.NewLine);
                    }

                    // With false, the value is written on the same line as its heading, after ":
                    // ".
                    _ЗаписатьЗаголовокВТекстеИнформации(Properties.LocalizableResources.OperatingSystem, false); //! Операционная система
                    _RichTextBox.AppendText(Environment.OSVersion.ToString());
                    _RichTextBox.AppendText(Environment.NewLine);

                    _RichTextBox.AppendText(Environment.NewLine);
                    _ЗаписатьЗаголовокВТекстеИнформации(Properties.LocalizableResources.ApplicationName, false); //! Название приложения
                    _RichTextBox.AppendText(Application.ProductName);
                    _RichTextBox.AppendText(Environment.NewLine);

                    _ЗаписатьЗаголовокВТекстеИнформации(Properties.LocalizableResources.ApplicationVersion, false); //! Версия приложения
                    _RichTextBox.AppendText(Application.ProductVersion);
                    _RichTextBox.AppendText(Environment.NewLine);

                    _ЗаписатьЗаголовокВТекстеИнформации(Properties.LocalizableResources.ApplicationManafacturer, false); //! Производитель приложения
                    _RichTextBox.AppendText(Application.CompanyName);
                    _RichTextBox.AppendText(Environment.NewLine);
                    _RichTextBox.AppendText(Environment.NewLine);

                    _ЗаписатьЗаголовокВТекстеИнформации(Properties.LocalizableResources.ExtendedExceptionDump, true); //! Расширенный дамп состояния программы
                    _RichTextBox.AppendText(_Исключение.ToString());
                    _RichTextBox.AppendText(Environment.NewLine);

                    // Moves the caret back to the start, so the box shows the top of the text
                    // rather than the end of the dump.
                    _СброситьКурсорВТекстеИнформации();
                    _ДетальнаяИнформацияБылаПоказана = true;
                }
                finally
                {
                    ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Writes the heading and a colon in bold, built from the current selection font. With a
        /// line break, the old font is restored before the break. Without one, a space is added
        /// while the text is still bold, and the old font is restored after it. The bold font is
        /// disposed once it is no longer needed.
        /// </summary>
        private void _ЗаписатьЗаголовокВТекстеИнформации(string заголовок, bool вКонцеНоваяСтрока)
        {
            var fontOld = _RichTextBox.SelectionFont;
            var fontBold = new Font(fontOld, FontStyle.Bold);
            _RichTextBox.SelectionFont = fontBold;
            _RichTextBox.AppendText(заголовок);
            _RichTextBox.AppendText(@":");
            if (вКонцеНоваяСтрока)
            {
                _RichTextBox.SelectionFont = fontOld;
                _RichTextBox.AppendText(Environment.NewLine);
            }
            else
            {
                _RichTextBox.AppendText(@" ");
                _RichTextBox.SelectionFont = fontOld;
            }
            fontBold.Dispose();
        }

        private void _СброситьКурсорВТекстеИнформации()
        {
            // A zero-length selection at position 0 puts the caret at the start of the text with
            // nothing highlighted.
            _RichTextBox.Select(0, 0);
        }

        private void _UpdateState()
        {
            SuspendLayout();
            try
            {
                _RichTextBox.Clear();
                _ДетальнаяИнформацияБылаПоказана = false;

                // With no exception the text stays empty and the expand button is hidden. The tool
                // strip keeps whatever visibility it had before.
                if (_Исключение == null)
                {
                    _DetailedInformationButton.Visible = false;
                    return;
                }
                _DetailedInformationButton.Show();
                ToolStrip.Hide();

                var font = _RichTextBox.SelectionFont;
                // A 10-point regular font in the current family is used for the short message and
                // for all text appended after it.
                _RichTextBox.SelectionFont = new Font(font.FontFamily, 10, FontStyle.Regular, GraphicsUnit.Point, font.GdiCharSet, font.GdiVerticalFont);
                _RichTextBox.AppendText(_Исключение.Message);

                _СброситьКурсорВТекстеИнформации();
            }
            finally
            {
                ResumeLayout();
            }
        }

        private void ExceptionControl_Load(object sender, EventArgs e)
        {
            // In the designer the text is left untouched.
            if (DesignMode)
                return;

            // Re-renders the Exception already assigned, discarding any expanded view shown before
            // loading.
            _UpdateState();
        }

        private void _DetailedInformationButton_Click(object sender, EventArgs e)
        {
            ShowDetailedInformation();
        }

        private void _КнопкаКопированияВБуфферОбмена_Click(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                // The user's selection is saved, all text is copied, and then the selection is
                // restored, so copying does not lose what the user had highlighted.
                var чтоСтарт = _RichTextBox.SelectionStart;
                var чтоДлина = _RichTextBox.SelectionLength;
                _RichTextBox.SelectAll();
                _RichTextBox.Copy();
                _RichTextBox.Select(чтоСтарт, чтоДлина);
            }
        }

        private void _RichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                // With UseShellExecute the link text is handed to the shell to open with its
                // associated program. Any failure is swallowed.
                Process.Start(new ProcessStartInfo(e.LinkText) { UseShellExecute = true });
            }
            catch (Exception)
            {
            }
        }
    }
}
