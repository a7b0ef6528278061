/*
 * Runs one task through the module name stored on it. It first tries to create that name as a type
 * in the executing assembly and falls back to the external modules manager. Both paths set the
 * thread's culture and UI culture to the solution culture and then call Execute with the task OID.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.Tasks;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
  class TaskExecutor
  {
    DS.OID _TaskOID;
    string _ResponsibleExternalModuleName;
    Dravodor.JalmeZo.ApplicationServer.ISession _Session;
    

    public TaskExecutor(DS.OID taskOID, 
                        string responsibleExternalModuleName,
                        Dravodor.JalmeZo.ApplicationServer.ISession session)
    {
      _TaskOID = taskOID;
      _Session = session;
      _ResponsibleExternalModuleName = responsibleExternalModuleName;
    }

    /// <summary>
    /// Returns right after the in-assembly executor runs. If CreateInstance returns null, or
    /// anything in that block throws (including the cast or Execute itself), the error is traced
    /// and control falls through to the external module path.
    /// </summary>
    public void ExecuteTask()
    {
      try
      {
        using(ITaskExecutor task2 = (ITaskExecutor)Assembly.GetExecutingAssembly().CreateInstance(_ResponsibleExternalModuleName))
        {
          if (task2 != null)
          {
            // The culture change stays on the calling thread after the task ends.
            System.Threading.Thread.CurrentThread.CurrentCulture = _Session.LocalizationManager.SolutionCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = _Session.LocalizationManager.SolutionCultureInfo;

            // Only executors that implement ITaskExecutor2 receive the session before Execute.
            ITaskExecutor2 task2_ = task2 as ITaskExecutor2;
            if (task2_ != null)
            {
              task2_.Session = _Session;
            }
					
            task2.Execute(_TaskOID);
            return;
          }
        }
      }
      catch(Exception ex)
      {
        Trace.TraceError("ExecuteTask (ITaskExecutor2) {0} failed: " + ex.ToString(), DS.OIDExtensions.ToStringRepresentation(_TaskOID));
      }

      try
      {
        using (ITaskExecutor task = (ITaskExecutor)_Session.ExternalModulesManager.GetExternalModuleInterface(_ResponsibleExternalModuleName, typeof (ITaskExecutor).FullName))
        {
          System.Threading.Thread.CurrentThread.CurrentCulture = _Session.LocalizationManager.SolutionCultureInfo;
          System.Threading.Thread.CurrentThread.CurrentUICulture = _Session.LocalizationManager.SolutionCultureInfo;
					task.Execute(_TaskOID);
				}
      }
      catch (System.Threading.ThreadAbortException)
      {
        throw;
      }
      catch (System.Threading.ThreadInterruptedException)
      {
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.TraceError("ExecuteTask {0} failed: " + ex.ToString(), DS.OIDExtensions.ToStringRepresentation(_TaskOID));
      }

    }
  }
}
