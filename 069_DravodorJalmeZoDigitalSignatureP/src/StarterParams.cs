namespace Dravodor.JalmeZo.DigitalSignature.Processor
{
	/// <summary>
	/// Holds three command-line switch strings, each starting with a dash.
	/// </summary>
	public static class StarterParams
	{
		public const string AUTH_FILE = "-authfile";

		public const string SIGN_VERIFY = "-signverify";

		public const string EXTRACT_SIGNER_NAME = "-extrsignername";
	}
}
