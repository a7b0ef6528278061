namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting
{
	/// <summary>
	/// Defines the context factory for NDRFarm
	/// </summary>
	internal class ContextFactory
	{
		#region private fields
		/// <summary>
		/// Defines administrative session
		/// </summary>
		ISession _AdministrativeSession;
		#endregion
		#region public constructors
		/// <summary>
		/// Creates new instance of NonDeliveryReportingContextFactory class
		/// </summary>
		/// <param name="administrativeSession">administrative session</param>
		public ContextFactory(ISession administrativeSession)
		{
			this._AdministrativeSession = administrativeSession;
		}
		#endregion
		#region public methodes
		/// <summary>
		/// Creates new instance of NondeliveryReportingContext class
		/// </summary>
		/// <returns>Context</returns>
		public Context CreateContext(ISession session)
		{
			// The administrative session held by the factory is not used here; each context works
			// on the session passed in.
			return new Context(session);
		}
		#endregion
	}
}
