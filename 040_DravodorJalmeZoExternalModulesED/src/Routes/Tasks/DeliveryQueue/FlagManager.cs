/*
 * Keeps a per-route-point flag, stored as an object property, that says whether the point still
 * needs delivery. MarkAsRequiredProcessing writes it, NeedToProcess compares it with the
 * configured value, and MarkAsDone deletes it. All three go through one cloned session whose
 * object data manager ignores object locks, and Dispose releases that clone.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	internal class FlagManager : Disposable, IFlagManager, IDisposable
	{
		private ISession _Session;
		private IObjectDataManager _Obj;
		private TPropertyTag _FlagTag;
		private short _FlagValueNeedProcessing;
		
		public FlagManager(ISession adminSession, TPropertyTag flagTag, short flagValueNeedProcessing)
		{
			if(adminSession == null) throw new ArgumentNullException ("adminSession");
			_Session = adminSession.Clone();
			_Obj = _Session.ObjectDataManager;
			_Obj.BeginIgnoreObjectLocks();
			_FlagTag = flagTag;
			_FlagValueNeedProcessing = flagValueNeedProcessing;
		}

		public void MarkAsRequiredProcessing(OID pointID)
		{
			// Writes the Consts value under the Consts tag. QueueNode passes the same constants to
			// the constructor, so NeedToProcess matches what is written here.
			ObjectProperty p = ObjectPropertyBuilder.Create(Consts.DELIVER_FLAG_DOCUMENT_EXECUTION, 
				Consts.TAG_ADD_TO_DOCUMENT_EXECUTION);
			_Obj.SetProperties(pointID, new ObjectProperty[]{p});
		}
		
		public bool NeedToProcess(OID pointID)
		{
			ObjectProperty[] p = _Obj.GetProperties(pointID, new []{_FlagTag});
			if(p == null) return false;
			// True only when the first returned property carries _FlagTag and its integer value
			// equals the configured value. A null result, another tag or another value gives
			// false.
			if(p.Length > 0 && _FlagTag.IsEquals(p[0].PropertyTag) 
				&& p[0].Value.GetiVal() == _FlagValueNeedProcessing) return true;
			return false;
		}
		
		public void MarkAsDone(OID pointID)
		{
			_Obj.DeleteProperties(new []{pointID}, new []{new []{_FlagTag}});
		}
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && _Session != null)
			{
				((IDisposable)_Session).Dispose();
				_Session = null;
			}
			base.Dispose (disposing);
		}
	}
}
