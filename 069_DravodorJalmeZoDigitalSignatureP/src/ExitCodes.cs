/*
 * Holds two fixed negative exit codes: -100 for an exception and -1 for failure.
 */
namespace Dravodor.JalmeZo.DigitalSignature.Processor
{
	public static class ExitCodes
	{
		public const int EXCEPTION = -100;

		public const int FAILED = -1;
	}
}
