/*
 * Records work on an object between BeginWork, which takes parent, object and category OIDs and a
 * window handle, and EndWork, matched by object OID.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics {
	using System;

	public interface IWorkStatisticsCollector {
		void BeginWork(DS.OID parentObjectOID, DS.OID objectOID, DS.OID objectCategoryOID, IntPtr windowHandle);
		void EndWork(DS.OID objectOID);
		IntPtr DesktopActiveWindow();
	}
}
