/*
 * Exposes registration operations for one acting user and passes most of the work to helper
 * objects. Each helper is built on first use from the user session. The department is resolved
 * lazily through _DepartmentID, and that resolved department is the scope for the numerator
 * lookups, the duplicate check and registration. The admin session is used for three things: the
 * administrator-group check, department-scoped Registration work, and number formatting.
 * RegisterDocument always validates the category first, then rejects a document already registered
 * in the user's department, and only then registers it.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Script;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    class Manager2 : TemplateLibrary.DisposableMarshalByRefObject, IRegistrationManager2, IDisposable
    {
        #region Fields

        /// <summary>
        /// Read once from ActAsUserOID in the constructor. If the session starts acting as another
        /// user later, this manager does not see the change.
        /// </summary>
        private OID _UserID;
        private ApplicationServer.ISession _UserSession;
        private ApplicationServer.ISession _AdminSession;
        private IDepartmentCache _DepartmentCache;
        private INumeratorsCache _NumeratorsCache;
        private INumeratorFinder _NumeratorFinder;
        private INumeratorAlterInfo _NumeratorAlterInfo;
        private INumeratorACLValidator _NumeratorACLValidator;

        /// <summary>
        /// These backing fields stay null until the matching property getter below first creates
        /// them. Dispose resets them to null.
        /// </summary>
        private CheckRegNumber __CheckRegNumberHelper;
        private ScriptHelper __ScriptHelper;
        private ValidateCategory __ValidateCategories;
        private Registration __Registration;
        /// <summary>
        /// An empty or unspecified value means the department has not been resolved yet. The
        /// _DepartmentID getter then resolves it again on the next read.
        /// </summary>
        private OID __DepartmentID;

        #endregion


        #region Properties
        /// <summary>
        /// Like the other lazy helpers below, this one is bound to _UserSession. It is not built at
        /// all for calls that never reach it.
        /// </summary>
        private CheckRegNumber _CheckRegNumberHelper
        {
            get
            {
                if (__CheckRegNumberHelper == null)
                {
                    __CheckRegNumberHelper = new CheckRegNumber(_UserSession);
                }
                return __CheckRegNumberHelper;
            }
        }
        private ScriptHelper _ScriptHelper
        {
            get
            {
                if (__ScriptHelper == null)
                {
                    __ScriptHelper = new ScriptHelper(_UserSession);
                }
                return __ScriptHelper;
            }
        }
        private ValidateCategory _ValidateCategories
        {
            get
            {
                if (__ValidateCategories == null)
                {
                    __ValidateCategories = new ValidateCategory(_UserSession);
                }
                return __ValidateCategories;
            }
        }
        private Registration _Registration
        {
            get
            {
                if (__Registration == null)
                {
                    // The department is read once, when this object is created, and Registration
                    // keeps that value. For an administrator that value is Unspecified.
                    __Registration = new Registration(_UserSession, _AdminSession, _NumeratorsCache, _DepartmentID, _UserID, _NumeratorFinder, _NumeratorAlterInfo, _NumeratorACLValidator);
                }
                return __Registration;
            }
        }
        private OID _DepartmentID
        {
            get
            {
                // Once a real department has been resolved, it is returned without querying the
                // group membership or the cache again.
                if (!__DepartmentID.IsEmptyOrUnspecified())
                {
                    return __DepartmentID;
                }
                else
                {
                    // Administrators are given Unspecified, and this result is not stored. So the
                    // group check runs again on every read. The department cache is never
                    // consulted for administrators.
                    if (_AdminSession.AccessControlManager.UserManagment.IsUserInGroup(_UserID, Objects.AdministratorsGroupOID))
                        return ApplicationServer.Converters.OID.Unspecified;


                    // Only a non-empty result is really cached. If the cache returns an empty OID,
                    // the next read asks the cache again.
                    __DepartmentID = _DepartmentCache.GetUserDepartment(_UserID);
                    return __DepartmentID;
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// constructor with INumertorFinder to deal with Priority numerator given to him as a parameter
        /// </summary>
        /// <param name="departmentCache"></param>
        /// <param name="numeratorsCache"></param>
        /// <param name="userSession"></param>
        /// <param name="adminSession"></param>
        /// <param name="numeratorACLValidator"></param>
        /// <param name="numeratorFinder"></param>
        /// <param name="numeratorAlterInfo"></param>
        public Manager2(IDepartmentCache departmentCache,
            INumeratorsCache numeratorsCache, ApplicationServer.ISession userSession, ApplicationServer.ISession adminSession,
            INumeratorACLValidator numeratorACLValidator,
            INumeratorFinder numeratorFinder,
            INumeratorAlterInfo numeratorAlterInfo)
        {
            _UserSession = userSession;
            _AdminSession = adminSession;

            _UserID = _UserSession.AccessControlManager.RoleManager.ActAsUserOID;

            _DepartmentCache = departmentCache;
            _NumeratorsCache = numeratorsCache;

            // These three dependencies are required and checked here. The two caches and the two
            // sessions are stored without any null check.
            _NumeratorACLValidator = numeratorACLValidator ?? throw new ArgumentNullException("numeratorACLValidator");
            _NumeratorFinder = numeratorFinder ?? throw new ArgumentNullException("numeratorFinder");
            _NumeratorAlterInfo = numeratorAlterInfo ?? throw new ArgumentNullException("numeratorAlterInfo");
        }

        #endregion

        #region Things to override in a derived class
        #endregion

        #region Public
        public bool CheckNumerator(OID categoryOID)
        {
            // The check is scoped to the resolved department. For an administrator, Unspecified is
            // passed instead.
            return _NumeratorsCache.CheckNumerator(_DepartmentID, categoryOID);
        }
        public NumeratorInfo CheckNumeratorForDocumentType(OID categoryID)
        {
            return _NumeratorsCache.GetNumeratorForDocumentType(_DepartmentID, categoryID);
        }
        public RegistrationInfo RegisterDocument(OID docOID, bool useNumeratorIfPossible = true)
        {
            // The order matters: ValidateCategories supplies the category that Registration needs,
            // and the duplicate check must run before any number is taken.
            OID cat = _ValidateCategories.ValidateCategories(docOID);
            if (_CheckRegNumberHelper.IsRegistredInCurrentUserDepartment(docOID, _DepartmentID))
                throw new System.ApplicationException(string.Format(Resources.DOC_ALREADY_REGISTERED, docOID.ToStringRepresentation()));
            return _Registration.RegisterDocument(docOID, cat, useNumeratorIfPossible);
        }
        public RegistrationInfo RegisterDocument(OID docOID, RegistrationInfo registrationInfo, bool useNumeratorIfPossible = true)
        {
            // The start, failure and finished traces all carry the document OID. This lets one
            // registration attempt be followed through the log.
            TraceSources.Main.Instance.TraceInformation("RegisterDocument: {0} start (useNumeratorIfPossible={1})", docOID.ToStringRepresentation(), useNumeratorIfPossible);
            try
            {
                OID cat = _ValidateCategories.ValidateCategories(docOID);
                if (_CheckRegNumberHelper.IsRegistredInCurrentUserDepartment(docOID, _DepartmentID))
                    throw new System.ApplicationException(string.Format(Resources.DOC_ALREADY_REGISTERED, docOID.ToStringRepresentation()));
                return _Registration.RegisterDocument(docOID, cat, registrationInfo, useNumeratorIfPossible);
            }
            catch(Exception ex)
            {
                TraceSources.Main.Instance.TraceError("RegisterDocument: {0} failed {1}", docOID.ToStringRepresentation(), ex.ToString());
                // A bare throw rethrows the original exception with its original stack trace. The
                // finally block still logs "finished" after both success and failure.
                throw;
            }
            finally
            {
                TraceSources.Main.Instance.TraceInformation("RegisterDocument: {0} finished", docOID.ToStringRepresentation());
            }
        }
        public ReservedNumberInfo GetReservedNumber(OID documentOID, OID departmentOID)
        {
            return _Registration.GetReservedNumber(documentOID, departmentOID);
        }
        public void CancelReservedNumber(OID documentOID)
        {
            _Registration.CancelReservedNumber(documentOID);
        }
        public OID[] GetDepartmentNumeratorByCategory(OID categoryOID)
        {
            return _NumeratorsCache.GetDepartmentNumeratorByCategory(categoryOID);
        }
        public void ChangeDocumentRegistration(OID docOID, RegistrationInfo regInfos)
        {
            _Registration.ChangeDocumentRegistration(docOID, regInfos);
        }

        #endregion

        #region Protected

        #region Helpers
        #endregion

        #endregion

        #region Private Methods


        #endregion

        public OID[] GetRegisteredDocuments(OID categoryOID, string formattedNumber, DateTime regDate)
        {
            // The search is limited to the user's resolved department.
            return _CheckRegNumberHelper.GetRegisteredDocuments(categoryOID, _DepartmentID, formattedNumber, regDate);
        }
        public OID[] CheckRegNumberInSpecifiedFolder(OID categoryOID, OID folderOID, string formattedNumber, DateTime regDate)
        {
            // No department is passed here; the search is limited by the given folder instead.
            return _CheckRegNumberHelper.CheckRegNumberInSpecifiedFolder(categoryOID, formattedNumber, regDate, folderOID);
        }
        public OID CreateDefaultScript(string nameScript)
        {
            return _ScriptHelper.CreateDefaultScript(nameScript);
        }
        /// <summary>
        /// Only the user session and the lazily built helpers are released here. The admin session,
        /// the caches and the numerator dependencies are left untouched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _UserSession = null;
                __CheckRegNumberHelper = null;
                __ScriptHelper = null;
                __ValidateCategories = null;
                __Registration = null;
            }
        }

        /// <summary>
        /// correct function for checking registration in the current user's department
        /// </summary>
        /// <param name="docOID">Checked document OID</param>
        /// <returns>True if the document was registered in this department, false either</returns>
        public bool IsRegistredInCurrentUserDepartment(OID docOID)
        {
            return _CheckRegNumberHelper.IsRegistredInCurrentUserDepartment(docOID, _DepartmentID);
        }
        /// <summary>
        /// get formatted string representation of registered number
        /// </summary>
        /// <param name="numeratorOID">number OID</param>
        /// <param name="documentOID">document OID (for which number was received)</param>
        /// <param name="number">number to format (if you pas the number yourself, it'll check if it's registred alredy-in this number's category)</param>
        /// <returns>string representation of number</returns>
        /// <exception cref="ApplicationException">cannot resolve template, cannot convert to template, number already registered</exception>
        public string GetFormattedNumber(OID numeratorOID, OID documentOID, int number)
        {
            // Formatting reads through the admin session's ObjectDataManager, not through the user
            // session used by the helpers.
            Helpers.Formatter formatter = new Helpers.Formatter(_AdminSession.ObjectDataManager);
            return formatter.Format(numeratorOID, documentOID, number);
        }
        /// <summary>
        /// correct function to check is it possible to become a registrator
        /// if this function returns true, IsRegistredInCurrentUserDepartment returns false
        /// </summary>
        /// <param name="docOID">Checked document OID</param>
        /// <returns>true if docOID was registered in the other department, false either</returns>
        /// <exception cref="ArgumentException">passed wrong docOID</exception>
        public bool IsRegistered(OID docOID)
        {
            return _CheckRegNumberHelper.IsRegistered(docOID);
        }
        /// <summary>
        /// Registers the document under the number held by the given priority number object (one
        /// of a numerator's Priority numbers) instead of the numerator's next value; the priority
        /// number is used up, as when the numerator takes it itself.
        /// </summary>
        public RegistrationInfo RegisterDocument(OID docOID, OID priorityNumber)
        {
            // The Number property is read through the user session, so the user's own rights apply
            // to this read.
            DS.ObjectProperty[] numberData = _UserSession.ObjectDataManager.GetProperties(priorityNumber,
                new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PriorityNumber.Attributes.Number.Tag });
            // A reply whose first entry carries a different tag means the object has no Number
            // value. This also covers an OID that is not a priority number at all.
            if (numberData == null || numberData.Length == 0
                || !numberData[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PriorityNumber.Attributes.Number.Tag))
                throw new ArgumentException(priorityNumber.ToStringRepresentation(), nameof(priorityNumber));

            RegistrationInfo registrationInfo = new RegistrationInfo();
            // The integer is written as its plain decimal string, so 17 becomes "17". This string
            // is passed on as the FormattedNumber.
            registrationInfo.FormattedNumber = numberData[0].Value.GetlVal().ToString();
            // This call goes through the traced overload with useNumeratorIfPossible set to false.
            // The category check and the department duplicate check therefore apply here too.
            RegistrationInfo result = RegisterDocument(docOID, registrationInfo, false);
            // The priority number is deleted only after registration has returned. If
            // RegisterDocument throws, the priority number object is kept.
            _UserSession.ObjectDataManager.DeleteObjects(new OID[] { priorityNumber });
            return result;
        }
    }
}
