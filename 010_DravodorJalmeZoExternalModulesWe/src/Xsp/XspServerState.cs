namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
	/// <summary>
	/// XSP server state
	/// </summary>
	public enum XspServerState
	{
		/// <summary>
		/// XSP server started.
		/// </summary>
		Started,
		/// <summary>
		/// XSP server starting.
		/// </summary>
		Starting,
		/// <summary>
		/// XSP server stopped.
		/// </summary>
		Stopped,
		/// <summary>
		/// XSP server stopping.
		/// </summary>
		Stopping
	}
}
