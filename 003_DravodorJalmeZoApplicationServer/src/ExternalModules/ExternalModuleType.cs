
namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// Type of external module
	/// </summary>
    public enum ExternalModuleType
	{
		/// <summary>
		/// External module runs on remote machine
		/// </summary>
		Remote = 1,
		/// <summary>
		/// External module runs on JalmeZo server machine
		/// </summary>
		Local = 2,
		/// <summary>
		/// External module is embedded in JalmeZo server
		/// </summary>
		Embedded = 3
	}
}
