/*
 * Internal enums for caret position checks and delete direction.
 */
namespace Dravodor.FUIS.GalviNor
{
	internal enum CheckPositionTypeEnum
	{
		MouseClick,
		LeftKey,
		RightKey
	}

	internal enum RemoveActionEnum
	{
		Delete,
		Backspase
	}
}
