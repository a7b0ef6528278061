/*
 * Defines three stamp action values, each a distinct power-of-two bit.
 */
using System;

namespace Dravodor.FUIS.Controls.RichTextBoxExtended
{
	public enum StampActions
	{
		EditedBy = 1,
		DateTime = 2,
		Custom = 4
	}
}
