/*
 * Marks a label as showing a failure by drawing its text red in a 14-point serif font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrimeTro.Express.Plugin
{
	class FailureStyle
	{
		public static void ApplyState(Label label)
		{
			if (label == null) { throw new ArgumentNullException("label"); }

			label.ForeColor = Color.Red;
			label.Font = new Font(FontFamily.GenericSerif, 14);
		}
	}
}
