/*
 * Reports whether the license allows the shortcut that makes a route point's executor the workflow
 * author, by reading one license user value.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes {
    using System;


    internal class WorkflowsLicensing : IWorkflowsLicensing {
	public const string _POINT_EXECUTOR_IS_WORKFLOW_AUTHOR =
	    "EDMS_Workflows_ShortCode_ExecutorIsWorkflowAuthor";

	private Dravodor.JalmeZo.ApplicationServer.Licensing.IManager _Manager;


	public WorkflowsLicensing(Dravodor.JalmeZo.ApplicationServer.Licensing.IManager manager) {
	    _Manager = manager ?? throw new ArgumentNullException("manager");
	}


	public bool ExecutorAsWorkflowAuthorShortCodeAllowed {
	    get {
		string userValue = _Manager.GetLicenseUserValue(_POINT_EXECUTOR_IS_WORKFLOW_AUTHOR);
		if (string.IsNullOrEmpty(userValue))
		    return false;

		bool allow;

		// Only a value that parses as boolean true, such as "True" or "true", enables the
		// shortcut; empty, missing or unparsable values give false.
		if (!bool.TryParse(userValue, out allow) || !allow)
		    return false;


		return true;
	    }
	}
    }

}
