using System;
using System.Windows.Forms;

namespace Dravodor.FUIS.Controls.RichTextBoxExtended
{
	/// <summary>
	/// The rich text box that the application's text boxes build on.
	/// </summary>
	public class RichTextBoxExtended : RichTextBox
	{
	}
}
