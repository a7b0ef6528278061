/*
 * Built-in server algorithm for the JalmeZo challenge-response method: it advertises one shared
 * AuthMethod whose id and name are both "JalmeZo", and creates a fresh Context for each login
 * attempt.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.Algorithms.JalmeZo
{
	using Dravodor.JalmeZo.ApplicationServer.Implementation;

	#region class Algorithm
	internal class Algorithm : XInterface, IServerAlgorithm
	{
		public static readonly DSA.AuthMethod _AuthMethod;
		static Algorithm()
		{
			Algorithm._AuthMethod = new DSA.AuthMethod("JalmeZo", "JalmeZo");
		}
		public Algorithm()
		{
		}
		public DSA.AuthMethod AuthMethod
		{
			get
			{
				return Algorithm._AuthMethod;
			}
		}
		public DSA.IContext CreateContext(IServerAlgorithmSite serverSite)
		{
			return new Context(serverSite);
		}
	}
	#endregion
}
