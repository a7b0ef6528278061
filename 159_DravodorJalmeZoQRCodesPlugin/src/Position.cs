/*
 * The four corners a QR code can be placed in, valued 0 to 3.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
	public enum Position
	{
		TopLeft = 0,
		TopRight = 1,
		BottonLeft = 2,
		BottonRight = 3,
	}
}
