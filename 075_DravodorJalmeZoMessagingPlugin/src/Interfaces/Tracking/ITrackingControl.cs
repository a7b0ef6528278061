/*
 * Contract for a control that loads a recipient table container, exposes it, and can be shut down.
 */
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.Plugin.Interfaces.Tracking
{
	public interface ITrackingControl
	{
		void LoadRecipientTable(IObjectContainer recipientTable);

		void Shutdown();

		IObjectContainer RecipientTableContainer { get; }
	}
}
