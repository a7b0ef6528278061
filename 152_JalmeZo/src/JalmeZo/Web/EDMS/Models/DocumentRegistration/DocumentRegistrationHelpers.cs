/*
 * Wraps the registration business logic for one object holder, in two layers.
 * WebDocumentRegistrationHelper serves a document: a lazily fetched IRegistrationManager2 bound to
 * the holder's session answers numerator and registration queries, checks preconditions and
 * registers. A lazily created DocumentProjectStateHelper supplies the project flags.
 * WebDocumentRegistrationRecordHelper serves a registration record: it combines a
 * DocumentRegistrationRecordHelper with a WebDocumentRegistrationHelper over the same holder.
 * Initialize must run before its date, number and edit-flag properties are read, because it is the
 * only code that fills them.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using JalmeZo.Web.EDMS.Controllers;
using JalmeZo.Web.EDMS.Models.DocumentRegistration;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Helpers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.ObjectForm;

namespace JalmeZo.Web.EDMS.Models.DocumentRegistration
{
    public class WebDocumentRegistrationHelper: IDisposable
    {
        #region Fields

        private readonly IObjectHolder _ObjectHolder;
        /// <summary>
        /// Resolved on first access to _RegistrationManager and reused afterwards.
        /// </summary>
        private InterfaceHolder<IRegistrationManager2> __RegistrationManager;
        private DocumentProjectStateHelper _DocumentProjectStateHelper;

        #endregion Fields

        #region Constructors
        
        public WebDocumentRegistrationHelper(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;    
        }

        #endregion Constructors

        #region Properties

        public IRegistrationManager2 _RegistrationManager
        {
            get
            {
                // Every member that calls the registration manager goes through this getter, so
                // the holder is created once and takes the object's session before its interface
                // is used.
                if (__RegistrationManager == null)
                {
                    __RegistrationManager =
                        new InterfaceHolder<IRegistrationManager2>("Business logic",
                            typeof(IRegistrationManager2).FullName);
                    __RegistrationManager.Session = this._ObjectHolder.Session;
                }
                return __RegistrationManager.Interface;
            }
        }
        
        /// <summary>
        /// The helper is built from the object holder on first read, so later reads return the same
        /// flag value.
        /// </summary>
        public Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState ProjectState
        {
            get
            {
                if (_DocumentProjectStateHelper == null)
                {
                    _DocumentProjectStateHelper = new DocumentProjectStateHelper(_ObjectHolder);
                }
                return _DocumentProjectStateHelper.ProjectState;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Checks the lock first, then the department registration. Either failure throws a
        /// JalmeZoException, and success returns nothing.
        /// </summary>
        public void ValidateCreateNewRegistrationRecord()
        {
            _ValidateLockObject();
            
            if (_RegistrationManager.IsRegistredInCurrentUserDepartment(_ObjectHolder.Id))
            {
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(Resources.DocumentAlreadyRegistered);
            }
        }

        private void _ValidateLockObject()
        {
            var actAsUserOID = this._ObjectHolder.Session.ActAsUserOID;
            // Throws only when the object is locked by a user other than the acting user. An
            // unlocked object, or one locked by the acting user, passes. The message is formatted
            // with the lock holder's display name.
            if (this._ObjectHolder.Session.ObjectDataManager.TryGetLockObjectInfo(_ObjectHolder.Id, out DS.OID userOID) && !Dravodor.JalmeZo.ApplicationServer.Converters.OID
                .Equals(actAsUserOID, userOID))
            {
                throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(String.Format(Resources.DoNotRegistrationDocument, _ObjectHolder.Session.GetObjectsDisplayNames(new []{userOID})[0]));
            }
        }

        public bool IsUserRegistrator
        {
            // Asks about a single group and reads the first result, so the array order matches the
            // one-element input.
            get { return _ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers })[0]; }
        }

        /// <summary>Документ поданий з "Створення документа" </summary>
        public bool CreatedDirectly
        {
            get
            {
                // True exactly when the ProjectIsCreatedByMe bit is set in the project state
                // flags.
                if ((ProjectState & Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState.ProjectIsCreatedByMe) == 0)
                {
                    return false;
                }
                return true;
            }
        }

        public bool CheckNumerator
        {
            // The numerator check uses the category of this helper's own object.
            // CheckNumeratorWithCategory lets callers pass another category.
            get { return _RegistrationManager.CheckNumerator(_ObjectHolder.CategoryId); }
        }
        public bool CheckNumeratorWithCategory(DS.OID categoryId)
        {
            return _RegistrationManager.CheckNumerator(categoryId);
        }

        public bool IsRegistredInCurrentUserDepartment
        {
            get
            {
                return _RegistrationManager.IsRegistredInCurrentUserDepartment(_ObjectHolder.Id);
            }
        }

        public bool IsRegistered
        {
            get
            {
                return _RegistrationManager.IsRegistered(_ObjectHolder.Id);
            }
        }

        public bool ReadyForRegistration
        {
            get
            {
                // Returns false when the holder yields no attribute for the registration-number
                // tag. Otherwise the object is ready when a number already exists or a numerator
                // is available for its category.
                var regNumberAttribut = _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag];
                if (regNumberAttribut == null)
                    return false;
                return regNumberAttribut.Exists || CheckNumerator;
            }
        }

        public void Register(out string formattedNumber, out DateTime date)
        {
            // Registers by object id. The call passes true as its second argument, and the
            // resulting number and date are handed back through the out parameters.
            RegistrationInfo registrationInfo = _RegistrationManager.RegisterDocument(_ObjectHolder.Id, true);
            formattedNumber = registrationInfo.FormattedNumber;
            date = registrationInfo.Date;
        }

        #endregion Methods


        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Used by the registration-record controller, which creates a fresh instance for each load or
    /// save step.
    /// </summary>
    class WebDocumentRegistrationRecordHelper : IDisposable
    {
        IObjectHolder _ObjectHolder;
        DocumentRegistrationRecordHelper _DocumentRegistrationRecordHelper;
        WebDocumentRegistrationHelper _RegistrationHelper;
        /// <summary>
        /// Set only by Initialize. UserCanEdit treats a new record as editable.
        /// </summary>
        bool _IsNew;

        #region Constructors

        /// <summary>
        /// Конструктор на сервере
        /// </summary>
        public WebDocumentRegistrationRecordHelper(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
            _DocumentRegistrationRecordHelper = new DocumentRegistrationRecordHelper(_ObjectHolder);
            _RegistrationHelper = new WebDocumentRegistrationHelper(_ObjectHolder);
        }

        #endregion  Constructors
        #region Properties

        public bool UseNumerator
        {
            get 
            {
                // The linked document's own category decides whether a numerator applies, not the
                // record's category. If the attribute is missing, the result is false.
                var linkedDocument = _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.LinkedDocument.Tag];
                bool result = false;
                if (linkedDocument != null)
                    result = _RegistrationHelper.CheckNumeratorWithCategory(
                        _ObjectHolder.Session.ObjectDataCategoriesManager.GetObjectCategory(linkedDocument.OID));
                
                return result;
            }
        }

        /// <summary>
        /// NewRegistrationDate, RegistrationDate, NewNumber and Number are filled only by
        /// Initialize. Before that call they hold default(DateTime) or null.
        /// </summary>
        public DateTime NewRegistrationDate { get; private set; }

        public DateTime RegistrationDate { get; private set; }

        public string NewNumber { get; private set; }
        public string Number { get; private set; }

        public bool UserCanEdit
        {
            get
            {
                return _DocumentRegistrationRecordHelper.UserCanEdit || _IsNew ;
            }
        }

        public bool IsUserRegistrator
        {
            get { return _DocumentRegistrationRecordHelper.IsUserRegistrator; }
        }

        #endregion  Properties

        #region Methods



        /// <summary>
        /// Вызывается при создании картки реєстрації
        /// </summary>
        /// <param name="isNew"></param>
        public void Initialize(bool isNew)
        {
            // For a new record, the registrator and department are written and saved at once, and
            // both date properties take the session's current time converted to local time. For an
            // existing record, only the stored attributes that exist are read, so a missing date
            // or number leaves the default.
            _IsNew = isNew;
            if (isNew)
            {
                _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.Registrator.Tag].OID = _DocumentRegistrationRecordHelper.CurrentUserOID;
                _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegDepartment.Tag].OID = _DocumentRegistrationRecordHelper.CurrentDepartmentOID;
                this._ObjectHolder.SaveChanges();
                NewRegistrationDate = RegistrationDate = _ObjectHolder.Session.Session.UTCTime.ToLocalTime();
            }
            else
            {
                if (_ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegDate.Tag].Exists)
                    RegistrationDate = _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegDate.Tag].DateValue;

                if (_ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegNumber.Tag].Exists)
                    Number = NewNumber =  _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.RegNumber.Tag].StringValue;
            }
        }

        /// <summary>
        /// Змінюємо реєстраційні дані картки реєстрації
        /// </summary>
        /// <param name="registrationDate"></param>
        /// <param name="number"></param>
        public void ChangeDocumentRegistration(DateTime registrationDate, string number)
        {
            // Only the new date and number carry values. The first and third arguments are passed
            // as default(DateTime) and an empty string.
            _DocumentRegistrationRecordHelper.ChangeDocumentRegistration(default(DateTime), registrationDate, string.Empty, number);
        }
        public void Registr(DateTime registrationDate, string number)
        {
            // UseNumerator is evaluated at call time from the linked document's category.
            _DocumentRegistrationRecordHelper.Register(registrationDate, number, UseNumerator);
        }
        public bool ValidateRegistrationNumber(string regNumber, DateTime regDate, out string askMessage,
            out bool allowOK)
        {
            // Delegates validation. The out parameters carry a question for the user and whether
            // confirming is allowed.
            return _DocumentRegistrationRecordHelper.ValidateRegNumber(regNumber, regDate, out askMessage, out allowOK);
        }


        #endregion Methods

        public void Dispose()
        {
            // Disposes the record helper through the shared helper, which also clears the field,
            // so a second Dispose call finds it cleared.
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _DocumentRegistrationRecordHelper);
        }
    }
}
