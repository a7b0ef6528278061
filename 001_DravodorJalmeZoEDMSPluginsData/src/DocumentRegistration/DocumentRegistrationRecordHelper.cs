/*
 * Wraps a registration record's object holder and acts on the document it links to: registering
 * it, changing its registration date or number, validating a registration number, and deciding
 * whether the current user may edit the record. The current department, the linked document's
 * category, the registration manager holder and its interface are each fetched once and cached.
 * LinkedDocumentId is read from the record on every access and throws when the link is absent, so
 * each member that uses it fails the same way. Dispose releases the manager holder and the
 * validator.
 */
using System;
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using EmployeeAttr = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes;
using RegistrationRecordAttr = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration
{
    public class DocumentRegistrationRecordHelper : IDisposable
    {
        public DocumentRegistrationRecordHelper( IObjectHolder objectHolder )
        {
            // The session and user are taken from this holder, so a null holder is rejected at
            // once.
            _ObjectHolder = objectHolder ?? throw new ArgumentNullException( nameof(objectHolder) );

            var session = objectHolder.Session;
            // Captured once; a later change of the session's acting user is not seen by this
            // instance.
            CurrentUserOID = session.ActAsUserOID;

            // Created eagerly and owned here; Dispose releases it.
            _RegistrationValidator = new RegistrationValidator (objectHolder.Session);
        }

        /// <summary>
        ///   Current user OID.
        /// </summary>
        public OID CurrentUserOID { get; }

        public OID CurrentDepartmentOID
        {
            get
            {
                if ( _CurrentDepartmentOID != null )
                    return _CurrentDepartmentOID.Value;

                // Cached before the lookup, so if the employee has no department or cannot be
                // opened, Unspecified stays cached and no retry happens.
                _CurrentDepartmentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                using ( var employee = _ObjectHolder.Session.OpenObject( CurrentUserOID, new[] { EmployeeAttr.Department.Tag } ) )
                {
                    if ( employee != null )
                    {
                        var departmentA = employee[ EmployeeAttr.Department.Tag ];
                        if ( departmentA != null && departmentA.Exists )
                            _CurrentDepartmentOID = departmentA.OID;
                    }
                }
                return _CurrentDepartmentOID.Value;
            }
        }

        private InterfaceHolder<IRegistrationManager2> RegistrationManager
        {
            get
            {
                if ( _RegistrationManager == null )
                {
                    // Created on first use and bound to the record's session; Dispose releases it.
                    _RegistrationManager = new InterfaceHolder<IRegistrationManager2>(
                        "Business logic", typeof( IRegistrationManager2 ).FullName );
                    _RegistrationManager.Session = _ObjectHolder.Session;
                }

                return _RegistrationManager;
            }
        }

        private IRegistrationManager2 RegistrationManagerInterface
        {
            get
            {
                if ( _RegistrationManagerInterface == null )
                {
                    // Requested once from the holder and reused for every later call.
                    _RegistrationManagerInterface = RegistrationManager.Interface;
                }

                return _RegistrationManagerInterface;
            }
        }

        /// <summary>
        /// Throws JalmeZoException whenever the record has no linked document; callers below rely
        /// on this instead of checking for Unspecified.
        /// </summary>
        public OID LinkedDocumentId
        {
            get
            {
                // Re-read on each access; the field only keeps the last value found.
                var linkedDocA = _ObjectHolder[ RegistrationRecordAttr.LinkedDocument.Tag ];
                if ( linkedDocA != null && linkedDocA.Exists )
                    _LinkedDocumentId = linkedDocA.OID;
                else
                    throw new JalmeZoException( Resources.NoLinkToDocument );

                return _LinkedDocumentId;
            }
        }

        public OID LinkedDocumentCategoryId
        {
            get
            {
                // An Unspecified category is not treated as cached, so in that case the document
                // is opened again on each access.
                if ( !Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified( _LinkedDocumentCategoryId ) )
                    return _LinkedDocumentCategoryId;

                using ( var linkedDoc = _ObjectHolder.Session.OpenObject( LinkedDocumentId) )
                {
                    _LinkedDocumentCategoryId = linkedDoc.CategoryId;
                    return _LinkedDocumentCategoryId;
                }
            }
        }

        public RegistrationInfo ChangeDocumentRegistration( DateTime oldRegistrationDate, DateTime registrationDate,
                                                              string oldFormattedNumber, string formattedNumber )
        {
            var regInfo = new RegistrationInfo();
            // Only changed values go into the request. Example: same date, new number "A-7" gives
            // a request with only FormattedNumber set.
            if ( oldRegistrationDate != registrationDate )
                regInfo.Date = registrationDate;

            if ( oldFormattedNumber != formattedNumber )
                regInfo.FormattedNumber = formattedNumber;

            // change the values
            RegistrationManagerInterface.ChangeDocumentRegistration( LinkedDocumentId, regInfo );

            // build the result params - copy the in params
            regInfo.Date = registrationDate;
            regInfo.FormattedNumber = formattedNumber;

            return regInfo;
        }

        public RegistrationInfo Register( DateTime registrationDate, string formattedNumber, bool enableNumerator )
        {
            var regInfo = new RegistrationInfo();
            regInfo.FormattedNumber = formattedNumber;
            regInfo.Date = registrationDate;
            // The record's own Id travels with the request; the linked document is passed
            // separately.
            regInfo.OID = _ObjectHolder.Id;

            var rm = RegistrationManagerInterface;
            return rm.RegisterDocument( LinkedDocumentId, regInfo, enableNumerator );
        }

        public bool UserCanEdit
        {
            get
            {
                // Editing needs both: membership in the registrators group and a RegDepartment
                // equal to the current user's department.
                if ( !IsUserRegistrator )
                    return false;

                // Registrator user can edit registrationRecord by his Department only
                var departmentOID = CurrentDepartmentOID;

                var regordepOA = _ObjectHolder[ RegistrationRecordAttr.RegDepartment.Tag ];
                // A record without a registration department cannot be edited by anyone.
                if ( regordepOA == null || !regordepOA.Exists )
                    return false;

                return OIDExtensions.IsEquals( departmentOID, regordepOA.OID );
            }
        }

        public bool IsUserRegistrator
        {
            get
            {
                // One group is passed, so index 0 holds its membership result.
                return _ObjectHolder.Session
                    .IsUserInGroups( new[] {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers} )[ 0 ];
            }
        }

        #region IDisposable

        public void Dispose()
        {
            // The cached interface field is not cleared here, only the holder and validator.
            Disposable.TryDisposeAndClear( ref _RegistrationManager );
            Disposable.TryDisposeAndClear( ref _RegistrationValidator );
        }

        #endregion IDisposable

        public bool ValidateRegNumber( string regNumber, DateTime regDate, out string askMessage, out bool allowOK )
        {
            // Unspecified is passed on when the linked document's parent cannot be read.
            OID docGroupId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified; // Id of group, where regnumber should be unique

            // Reads the linked document's ParentObjectOID; [0][0] is the first object's first
            // requested property.
            var propertyValues = _ObjectHolder.Session.GetObjectsProperties( new[] {this.LinkedDocumentId} , new []{Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID});
            if ( propertyValues != null && propertyValues.Length != 0 && propertyValues[ 0 ][ 0 ].Exists )
                docGroupId = propertyValues[ 0 ][ 0 ].Property.GetoidVal();

            // LinkedDocumentId is re-read here, so a link removed since the call above makes this
            // throw.
            return _RegistrationValidator.ValidateRegNumber( regNumber, regDate, LinkedDocumentId,
                                                            LinkedDocumentCategoryId, docGroupId,
                                                            out askMessage, out allowOK );
        }

        private readonly IObjectHolder _ObjectHolder;
        /// <summary>
        /// Last linked document found; never read before LinkedDocumentId refreshes it.
        /// </summary>
        private OID _LinkedDocumentId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private OID _LinkedDocumentCategoryId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private RegistrationValidator _RegistrationValidator;
        /// <summary>
        /// Null means not yet looked up; Unspecified means looked up without a department.
        /// </summary>
        private OID? _CurrentDepartmentOID;
        private InterfaceHolder<IRegistrationManager2> _RegistrationManager;
        private IRegistrationManager2 _RegistrationManagerInterface;
    }
}
