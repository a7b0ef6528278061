/*
 * Contract for examining one server event per call; also disposable.
 */
using System;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger.Important
{
	internal interface IEventImportantAnalyser: IDisposable
	{
		void ProcessEvent(ref _Event ev, ref OID userOID, ref OID actingAuthorOID);
	}
}
