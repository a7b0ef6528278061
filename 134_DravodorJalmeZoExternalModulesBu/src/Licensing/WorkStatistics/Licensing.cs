/*
 * Applies the work-statistics license to access rights. Check reads the license value through
 * Allowed and grants or denies read access on Document.Category.OID and Settings.Object.OID.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing.WorkStatistics
{
    using System;

    using ApplicationServer;
    using global::Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;

    internal class Licensing : LicensingBase, ILicensing
    {
        public const string WorkStatistics = "WorkStatistics";

        public Licensing(ISession session)
            : base(session)
        {

        }

        #region ILicensing Members

        public void Check()
        {
            SetAccess(Allowed);
        }

        /// <summary>
        /// Доступна ли работа со статистикой.
        /// </summary>
        public bool Allowed
        {
            get
            {
                bool result;

                // Null or unparsable license text yields false, so Check then denies access.
                bool.TryParse(_Session.LicensingManager.GetLicenseUserValue(WorkStatistics), out result);

                return result;
            }
        }

        #endregion
        /// <summary>
        /// Both OIDs go to SetAccessForObjects in one call, and it skips any of them that does not
        /// exist.
        /// </summary>
        protected override void SetAccess(bool allow)
        {
            SetAccessForObjects(allow, Document.Category.OID, Settings.Object.OID);
        }
    }
}
