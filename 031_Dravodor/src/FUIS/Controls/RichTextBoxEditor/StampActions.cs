/*
 * Lists the stamps that can be inserted; the values are distinct bits.
 */
using System;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.FUIS.Controls.RichTextBoxEditor
{
	public enum StampActions
	{
		EditedBy = 0x0001,
		DateTime = 0x0002,
		Custom = 0x0004
	}
}
