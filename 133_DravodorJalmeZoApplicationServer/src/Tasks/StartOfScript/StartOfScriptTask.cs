/*
 * Runs a server-side script whose OID is stored in the task's Script property, and throws an
 * ApplicationException when that property is not set.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.StartOfScript
{
	internal class StartOfScriptTask : ITaskExecutor2
	{
		ISession _Session;
		#region ITask Members

		#endregion

		#region ITaskExecutor Members

		public ISession Session
		{
			get { return _Session; }
			set { _Session = value; }
		}

		public void Execute(DS.OID taskOID)
		{
			DS.ObjectProperty[] propList = _Session.ObjectDataManager.GetProperties(taskOID, new DS.TPropertyTag[]{Managment.TaskManager.Schema.PropertyTags.Script});
			
			if(propList == null || !propList[0].PropertyTag.IsEquals(Managment.TaskManager.Schema.PropertyTags.Script))
				throw new ApplicationException(Resource.NotSetScriptToBeStartErrorText);

			DS.OID scriptOID = propList[0].Value.GetoidVal();

			Scripting.ScriptContext executionContext = new Scripting.ScriptContext();
			
			// The script receives the session and its own OID through these two context keys, so
			// scripts that look them up depend on these exact names.
			executionContext["ISession"] = _Session;
			executionContext["ScriptOID"] = scriptOID;

			_Session.ScriptingManager.ServerSide.Execute(scriptOID, executionContext);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			
		}

		#endregion
	}
}
