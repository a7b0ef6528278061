/*
 * Read-only dialog that shows decryption and signature-check messages line by line. Each line may
 * carry tokens after a "#:#" separator that choose bold or italic type and show a success or error
 * certificate icon. Calls are moved onto the UI thread first, and the OK button closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    public partial class DecriptionResultForm : Form
    {
        /// <summary>
        /// Index 0 holds the success icon and index 1 the error icon, and _MakeFormatedString picks
        /// them by position, so the order added in the constructor must stay.
        /// </summary>
        List<Image> _Images = new List<Image>();

        public DecriptionResultForm()
        {
            InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            _Images.AddRange(new Bitmap[] 
                { 
                    Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.Resources.certificate_ok, 
                    Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.Resources.certificate_error 
                });
        }

        /// <summary>
        /// Выводит текст в форму
        /// </summary>
        /// <param name="textArray">Текст для вывода</param>
        public void SetTextBoxText(string[] textArray)
        {
            // Null and empty entries are skipped, since the single-line overload splits the text
            // and reads its first token.
            for (int i = 0; i < textArray.Length; i++)
            {
                if(!String.IsNullOrEmpty(textArray[i]))
                    SetTextBoxText(textArray[i]);
            }
        }

        void _AppendText(string result, FontStyle style)
        {
            // Setting SelectionFont at the end of the text before AppendText makes the appended
            // text take this style; the current family is kept and the size is forced to 10
            // points.
            _TextBoxDecriptionResult.SelectionFont = new Font(
                _TextBoxDecriptionResult.SelectionFont.FontFamily, 10, style);
            _TextBoxDecriptionResult.AppendText(result);
        }

        /// <summary>
        /// Example: "Signature is valid#:#bold#:#green" splits into three tokens, so style becomes
        /// Bold, the success icon is shown and "Signature is valid" is returned. Tokens match
        /// case-insensitively, with or without a trailing CRLF.
        /// </summary>
        string _MakeFormatedString(string text, out FontStyle style)
        {
            var separator = new string[] {"#:#" };
            string[] texts = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            bool Bold = false;
            bool Italic = false;
            bool Red = false;
            bool Green = false;

            style = FontStyle.Regular;
            foreach(string currText in texts)
            {
                if (String.Compare(currText, "bold", StringComparison.OrdinalIgnoreCase) == 0 || 
                   (String.Compare(currText, "bold\r\n", StringComparison.OrdinalIgnoreCase) == 0))
                    Bold = true;
                if (String.Compare(currText, "italic", StringComparison.OrdinalIgnoreCase) == 0 ||
                   (String.Compare(currText, "italic\r\n", StringComparison.OrdinalIgnoreCase) == 0))
                    Italic = true;
                if (String.Compare(currText, "red", StringComparison.OrdinalIgnoreCase) == 0 ||
                   (String.Compare(currText, "red\r\n", StringComparison.OrdinalIgnoreCase) == 0))
                    Red = true;
                if (String.Compare(currText, "green", StringComparison.OrdinalIgnoreCase) == 0 || 
                   (String.Compare(currText, "green\r\n", StringComparison.OrdinalIgnoreCase) == 0))
                    Green = true;
            }
            
            if (Bold && Italic)
                style = FontStyle.Bold | FontStyle.Italic;
            else
            {
                if(Bold)
                    style = FontStyle.Bold;
                if(Italic)
                    style = FontStyle.Italic;
            }

            if (Red)
            {
                _PictureBox.Image = _Images[1];
                _PictureBox.Visible = true;
            }
            // Green is checked after red, so a line carrying both tokens ends up with the success
            // icon. A line with neither token hides the icon, so the icon follows the latest
            // formatted line.
            if (Green)
            {
                _PictureBox.Image = _Images[0];
                _PictureBox.Visible = true;
            }
            if (!Green && !Red && _PictureBox.Visible )
                _PictureBox.Visible = false;
            // A line that starts with a colour token has no text of its own and adds only a line
            // break.
            if (String.Compare(texts[0], "red", StringComparison.OrdinalIgnoreCase) == 0 ||
                (String.Compare(texts[0], "red\r\n", StringComparison.OrdinalIgnoreCase) == 0) ||
                (String.Compare(texts[0], "green", StringComparison.OrdinalIgnoreCase) == 0) ||
                (String.Compare(texts[0], "green\r\n", StringComparison.OrdinalIgnoreCase) == 0))
                return string.Empty;

            return texts[0];
        }

        /// <summary>
        /// Выводит текст в форму
        /// </summary>
        /// <param name="text">Текст для вывода</param>
        public void SetTextBoxText(string text)
        {
            // Off the UI thread, the call is re-issued through SynchronizeInvoker and this pass
            // returns, so the text is appended once and only on the control's thread.
            if (_TextBoxDecriptionResult.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_TextBoxDecriptionResult, () =>
                {
                    SetTextBoxText(text);
                });
                return;
            }

            FontStyle style = FontStyle.Regular;
            var result = text;
            
            // A bare CRLF is appended unchanged and skips token parsing, so blank separator lines
            // leave the icon and style untouched.
            if(String.Compare(text, "\r\n") != 0)
                /// Элементы форматирования будут обрабатываться по-особенному
                result = String.Format("{0}{1}", _MakeFormatedString(text, out style), Environment.NewLine);
                
            _AppendText(result, style);
        }

        private void _ButtonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
