/*
 * Pairs an events marker under a fixed context name with a transaction begun only if none exists,
 * for use in a using block. Commit touches only a transaction this object began, and Dispose
 * releases the transaction before the marker.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	internal class TransactionWithEventsMarker : Disposable
	{
		private IEventsMarker _Marker;
		private ITransaction _Transaction;

		public TransactionWithEventsMarker(Dravodor.JalmeZo.ApplicationServer.Events.IManager eventsManager, ITransactionManager transactionManager)
		{
			if (eventsManager == null)
				throw new ArgumentNullException("eventsManager");
			if (transactionManager == null)
				throw new ArgumentNullException("transactionManager");

			_Marker = eventsManager.CreateEventsMarker(new string[] { "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.EventsToSkipMyself" });
			// Null when an outer transaction is already open, which makes Commit do nothing.
			_Transaction = transactionManager.BeginTransactionIfNotExist();
		}

		public void Commit()
		{
			if (_Transaction != null)
				_Transaction.Commit();
		}

		#region Dispose
		/// <summary>
		///		Высвобождает все ресурсы, используемые данным объектом.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_Transaction != null)
					_Transaction.Dispose();
				if (_Marker != null)
					_Marker.Dispose();
				// Cleared so a second Dispose does nothing.
				_Transaction = null;
				_Marker = null;
			}

			base.Dispose(disposing);
		}

		#endregion

	}
}
