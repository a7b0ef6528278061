/*
 * Lets the user pick a list of languages in a dialog with two lists. The left list is filled with
 * the English names of every culture that CultureInfo reports, and the right list starts with the
 * names passed in. The arrow buttons or a double click move names across, while OK and Cancel only
 * set the dialog result. SelectedLanguages reads the right list back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    public partial class SelectLanguageForm : Form
    {
        public SelectLanguageForm(string[] oldLang)
        {
            this.InitializeComponent();

            FontApplier.ApplyFont(this);

            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            if (null == cultures)
            {
                return;
            }

            for (int i = 0; i < cultures.Length; i++)
            {
                _AvailableLanguagesListBox.Items.Add(cultures[i].EnglishName);
            }
            if (oldLang != null && oldLang.Length > 0)
            {
                // Names passed in are added as they are, with no check that they appear in the
                // available list or that each one is unique.
                _SelectedLanguagesListBox.Items.AddRange(oldLang);
            }


        }

        private void _RightButton_Click(object sender, EventArgs e)
        {
            _AddItemInSelectedLanguages();
        }

        private void _AddItemInSelectedLanguages()
        {
            if (null == _AvailableLanguagesListBox.SelectedItem)
            {
                return;
            }

            string temp = _AvailableLanguagesListBox.SelectedItem as string;

            // An empty right list takes the name directly; otherwise Contains keeps duplicates
            // out, so adding the same culture twice leaves one entry.
            if (null == _SelectedLanguagesListBox.Items || 0 == _SelectedLanguagesListBox.Items.Count)
            {
                _SelectedLanguagesListBox.Items.Add(temp);
                return;
            }

            if (_SelectedLanguagesListBox.Items.Contains(temp))
            {
                return;
            }
            else
            {
                _SelectedLanguagesListBox.Items.Add(temp);
            }
        }

      
        private void _LeftButton_Click(object sender, EventArgs e)
        {
            if (null == _SelectedLanguagesListBox.Items || 0 == _SelectedLanguagesListBox.Items.Count)
            {
                return;
            }

            int selectedIndex = _SelectedLanguagesListBox.SelectedIndex;

            // SelectedIndex is -1 when nothing is chosen, and RemoveAt would throw for that index.
            if (-1 == selectedIndex)
                return;

            _SelectedLanguagesListBox.Items.RemoveAt(selectedIndex);
        }

        public string[] SelectedLanguages
        {
            get
            {
                // An empty selection yields null rather than an empty array, so callers must check
                // for null.
                if (null == _SelectedLanguagesListBox.Items || 0 == _SelectedLanguagesListBox.Items.Count)
                {
                    return null;
                }

                List<string> result = new List<string>();

                for (int i = 0; i < _SelectedLanguagesListBox.Items.Count; i++)
                {
                    result.Add(_SelectedLanguagesListBox.Items[i] as string);
                }

                return result.ToArray();
            }
        }

        private void _AvailableLanguagesListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _AddItemInSelectedLanguages();
        }

        private void _SelectedLanguagesListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a name on the right removes it, just as the left button does.
            if (null == _SelectedLanguagesListBox.SelectedItem)
            {
                return;
            }

            _SelectedLanguagesListBox.Items.RemoveAt(_SelectedLanguagesListBox.SelectedIndex);
        }


    }
}
