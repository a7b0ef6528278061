/*
 * Reads the work-statistics license value from the session's licensing manager. When that value is
 * not a boolean true, it switches off the licensed flag of the work statistics controller and
 * traces an error. Both the session and the controller are required at construction.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing
{
    using System;

    using ApplicationServer;
    using ApplicationServer.AccessControl.Schema;
    using ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Licensing;

    internal class ModuleLicensing : 
        Dravodor.TemplateLibrary.DisposableMarshalByRefObject,
        IModuleLicensing
    {
        private ISession _Session;
        private Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkStatisticsController _WorkStatisticsController;

        public ModuleLicensing(ISession session, Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkStatisticsController workStatisticsController)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _WorkStatisticsController = workStatisticsController ?? throw new ArgumentNullException("workStatisticsController");
        }

        #region IModuleLicensing Members

        public bool ValidateLicense()
        {
            var licensedString = _Session.LicensingManager.GetLicenseUserValue(WorkStatistics.Licensing.WorkStatistics);

            bool licensed;

            // A null or unparsable value leaves licensed false, so only text that parses as true
            // keeps statistics on.
            bool.TryParse(licensedString, out licensed);

            // The error is traced only while the controller is still marked licensed, so it is
            // logged each time the flag goes from true to false and not on later calls.
            if (!licensed && _WorkStatisticsController.Licensed)
            {
                TraceSources.Main.Instance.TraceError(Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources.LicenseNotAllowStatistics);

                _WorkStatisticsController.Licensed = false;
            } // if

            // Returns true whatever the license value was.
            return true;

        }

        #endregion
    }
}
