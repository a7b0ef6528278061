using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{
	/// <summary>
	/// Holds a server session and hands out the managers its users need.
	/// </summary>
	public partial class SessionHolder
	{
		public SessionHolder(ISession session)
		{
			Session = session;
		}

		public ISession Session { get; private set; }

		public Dravodor.JalmeZo.ApplicationServer.Events.IManager EventManager
		{
			get { return Session.EventsManager; }
		}

		public ObjectDataManagment.IObjectDataManager ObjectDataManager
		{
			get { return Session.ObjectDataManager; }
		}

		public ObjectDataManagment.Categories.IManager CategoryManager
		{
			get { return Session.ObjectDataManager.CategoriesManager; }
		}

		public CultureInfo SolutionCultureInfo
		{
			get { return Session.LocalizationManager.SolutionCultureInfo; }
		}

		public string SolutionCultureName
		{
			get { return Session.LocalizationManager.SolutionCultureName; }
		}

		public ObjectDataManagment.AccessControl.IManager ObjectAccessControlManager
		{
			get { return Session.ObjectDataManager.AccessControlManager; }
		}

		public DS.OID USID
		{
			get { return Session.USID; }
		}

		public ITransactionManager TransactionManager
		{
			get { return Session.TransactionManager; }
		}
	}
}
