/*
 * Collects a list of codes typed one per line in a dialog's text box and hands them back through
 * the Codes property, which can also pre-fill the box.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    public partial class CodesForm : Form
    {
        public CodesForm()
        {
            InitializeComponent();
        }

        public string[] Codes
        {
            // Blank and whitespace-only lines are dropped, others are kept as typed without
            // trimming; lines "A", "  ", "B" give { "A", "B" }, and a box with no lines or only
            // blank ones gives null rather than an empty array.
            get
            {
                string[] lines = _TextBoxCodes.Lines;
                if (lines == null || lines.Length == 0)
                    return null;

                var codes = new List<string>();
                foreach (string line in lines)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                        codes.Add(line);
                }

                if (codes.Count > 0)
                    return codes.ToArray();
                return null;
            }
            set
            {
                _TextBoxCodes.Lines = value;
            }
        }
    }
}
