/*
 * Answers registration questions about the object held by an IObjectHolder: whether it has
 * registration records in a given department, whether the session user is in the registrars group,
 * and whether it is registered in the current user's department. Registration data comes from an
 * IRegistrationManager reached through an InterfaceHolder that is built on first use, bound to the
 * holder's session, and released by Dispose. IsRegistredInCurrentUserDepartment opens the acting
 * user's object, reads its department reference and passes it to IsRegRecordExists.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;


namespace Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration
{
    public class DocumentRegistrationHelper : IDisposable
    {
        protected const string BusinessLogicExternalModuleName = "Бизнес-логика";

        private readonly IObjectHolder _ObjectHolder;

        private Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IRegistrationManager> _RegistrationManager;
        private IRegistrationManager _RegistrationManagerInterface;

        public DocumentRegistrationHelper(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
        }

        private Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IRegistrationManager> RegistrationManager
        {
            get
            {
                if (_RegistrationManager == null)
                {
                    // The holder is looked up by external module name and interface full name; its
                    // Session is set only once, here, from the object holder's session.
                    _RegistrationManager = new Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IRegistrationManager>(BusinessLogicExternalModuleName, typeof(IRegistrationManager).FullName);
                    _RegistrationManager.Session = _ObjectHolder.Session;
                }
                return _RegistrationManager;
            }
        }
        private IRegistrationManager RegistrationManagerInterface
        {
            get
            {
                if (_RegistrationManagerInterface == null)
                    _RegistrationManagerInterface = RegistrationManager.Interface;
                return _RegistrationManagerInterface;
            }
        }
        

        public bool IsRegRecordExists(DS.OID departmentOID, out int recordsCount)
        {
            recordsCount = 0;
            IRegistrationManager registrationManager = RegistrationManager.Interface;
            // Only this object's Id is queried, with a single combined field mask, so element 0 of
            // the result belongs to that object.
            var regInfoAr = registrationManager.GetDocumentRegistrationInfo(new DS.OID[] { _ObjectHolder.Id }, new RegistrationInfoFields[] { RegistrationInfoFields.Direction | RegistrationInfoFields.RegRecordDepartment });
            // A missing or empty result at any level returns false with recordsCount still 0.
            if (regInfoAr == null || regInfoAr.Length == 0 || regInfoAr[0] == null || regInfoAr[0].RegistrationRecordInfo == null || regInfoAr[0].RegistrationRecordInfo.Length == 0)
                return false;
            // Counts records whose department equals departmentOID; for example three records, two
            // in that department, give recordsCount 2 and true.
            for (int i = 0; i < regInfoAr[0].RegistrationRecordInfo.Length; i++)
            {
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(departmentOID, regInfoAr[0].RegistrationRecordInfo[i].DepartmentOID))
                    recordsCount += 1;
            }
            if (recordsCount > 0)
                return true;
            return false;
        }

        public bool IsUserRegistrator
        {
            get
            {
                // Only one group is passed, so the result has a single entry, read at index 0.
                return _ObjectHolder.Session.IsUserInGroups(new DS.OID[] { JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers })[0];
            }
        }
        public bool IsRegistredInCurrentUserDepartment
        {
            get
            {
                // The user object is opened for ActAsUserOID and disposed when the using block
                // ends.
                using (IObjectHolder currentUserHolder = _ObjectHolder.Session.OpenObject(_ObjectHolder.Session.ActAsUserOID))
                {
                    if (currentUserHolder == null)
                        return false;
                    // The department is read from the user object through the RegistrationRecord
                    // RegDepartment attribute tag.
                    IObjectPropertyHolder departmentHolder = currentUserHolder[JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegDepartment.Tag];
                    if (departmentHolder == null || !departmentHolder.Exists)
                        return false;
                    int regCount;
                    return this.IsRegRecordExists(departmentHolder.OID, out regCount);
                }
            }
        }


        public void Dispose()
        {
            // Disposes the InterfaceHolder and clears the field through ref; the passed-in object
            // holder is not disposed here.
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _RegistrationManager);
        }
    }
}
