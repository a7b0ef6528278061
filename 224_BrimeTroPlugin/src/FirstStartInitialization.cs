/*
 * Performs a one-time setup of a fresh database from a BrimeTroSettings object. ApplySettings
 * first checks the settings and that the registrar user does not exist yet, and can set the
 * default digital signature provider. It then builds a chain of departments from DepartmentsPath
 * and creates the registrar user in the deepest one. After that it adds incoming and outgoing
 * letter numerators, attaches the user to the EDMS XML exchange trigger and stores portal
 * integration settings with a scrambled password. Last, it runs the address book and document load
 * tasks. The private helpers each do one step, using the object data and external module managers
 * captured in the constructor.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using IManager = Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Numerator = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator;
using DepartmentTemplate = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentTemplate;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;

using BrimeTro.ExternalModule;
using BrimeTro.ExternalModule.StartSettings;

using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using BrimeTro.ExternalModule.Schema;

namespace BrimeTro.Plugin
{
    /// <summary>
    /// Перший запуск ініціалізації
    /// </summary>
    class FirstStartInitialization
    {
        /// <summary>
        /// Сесія
        /// </summary>
        readonly ISession _Session;
        /// <summary>
        /// Менеджер
        /// </summary>
        readonly ODM.IObjectDataManager _Obj;
        /// <summary>
        /// Менеджер зовнішніх модулів
        /// </summary>
        readonly IManager _Ext;

        /// <summary>
        /// Captures the session's object data and external module managers once; a null session
        /// fails here before any manager is read.
        /// </summary>
        public FirstStartInitialization( ISession session )
        {
            _Session = session ?? throw new ArgumentNullException( "session" );

            _Obj = session.ObjectDataManager;
            _Ext = session.ExternalModulesManager;
        }

        /// <summary>
        /// Створення підрозділу
        /// </summary>
        /// <param name="name">Ім'я</param>
        /// <param name="parentDepartmentID">Ідентифікатор батьківського підрозділу</param>
        /// <param name="templateID">Ідентифікатор шаблону для ініціалізації структури підрозділу</param>
        /// <returns>Ідентифікатор створеного підрозділу</returns>
        private DS.OID _CreateDepartment
            (
            string name,
            DS.OID parentDepartmentID,
            DS.OID templateID
            )
        {
            // The department ID is generated before creation, so the same value can be passed to
            // both Create and Change and then returned to the caller.
            DS.OID createdDepartmentID = OID.NewOID( DepartmentDictionary.Folder.OID._base );
            // The business logic interface is disposed when the using block ends, after both the
            // Create and the Change calls.
            using( IBusinessLogic2 businessLogic = (IBusinessLogic2)_Ext.GetExternalModuleInterface( "Business logic", "Business logic 2" ) )
            {
                IDepartmentManagement depMan = businessLogic.DepartmentManagement;
                // Public folders are read from the template's PublicFolders attribute. Create
                // receives an empty array, and the template's folders are applied by the following
                // Change call, which passes the same category and template.
                DS.OID[] usedPublicFolders = _Obj.GetChildren( templateID, DepartmentTemplate.Attributes.PublicFolders.Tag );

                depMan.Create(
                    parentDepartmentID,
                    createdDepartmentID,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID,
                    templateID,
                    name,
                    new DS.OID[ 0 ]
                    );

                depMan.Change(
                    createdDepartmentID, 
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID,
                    templateID,
                    usedPublicFolders
                    );
            }

            return createdDepartmentID;
        }



        /// <summary>
        /// Creates a numerator as a child of the department under its UsedNumerators attribute. It
        /// is named after the category's display name, numbers from 1, is turned on and is bound to
        /// that single document category; returns the new numerator's ID.
        /// </summary>
        private DS.OID _CreateNumerator(DS.OID departmentID, DS.OID categoryID)
        {
            string categoryName = _Obj.GetObjectDisplayName( categoryID );
            DS.ObjectProperty[] numeratorProps = new DS.ObjectProperty[] 
            {
                ObjectPropertyBuilder.Create( categoryName, ODM.Schema.PropertyTags.DisplayName    ),
                ObjectPropertyBuilder.Create( Numerator.Category.OID, ODM.Schema.PropertyTags.ObjectCategoryOID ),
                ObjectPropertyBuilder.Create( 1, Numerator.Attributes.Number.Tag ) ,
                ObjectPropertyBuilder.Create( true, NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag ) ,
                ObjectPropertyBuilder.Create( new DS.OID[] { categoryID }, NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag )
            };

            DS.OID newNumeratorOid = _Obj.CreateObject( departmentID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department.Attributes.UsedNumerators.Tag, numeratorProps );
            return newNumeratorOid;
        }

        /// <summary>
        /// Writes portal integration settings to the department: URL, sender department and
        /// organisation IDs, the login as SystemID, and IntegrationEnabled set to true. The
        /// password is not among these properties; it goes through the BrimeTro portal module
        /// instead.
        /// </summary>
        private void _ApplyOBTELIXPortalSettings(DS.OID departmentID, string url, string portalDepartmentID, string portalOrgID, string portalLogin, string portalPassword )
        {
            DS.ObjectProperty[] properties = new DS.ObjectProperty[]
            {
                ObjectPropertyBuilder.Create( url, PortalSettings.Attributes.URL.Tag ) ,
                ObjectPropertyBuilder.Create( portalDepartmentID, PortalSettings.Attributes.FromDepartment.Tag ) ,
                ObjectPropertyBuilder.Create( portalOrgID, PortalSettings.Attributes.FromOrgId.Tag ) ,
                ObjectPropertyBuilder.Create( true, PortalSettings.Attributes.IntegrationEnabled.Tag ) ,
                ObjectPropertyBuilder.Create( portalLogin, PortalSettings.Attributes.SystemID.Tag )
            };


            //portal settings password. special protection
            using ( IPortal portal = (IPortal)_Ext.GetExternalModuleInterface( "BrimeTro", typeof(IPortal).ToString() ) )
            {
                // The portal object also serves as the password changer: it supplies the algorithm
                // name and the key as XML, and it receives the encrypted bytes.
                IPasswordChanger passwordChanger = portal;
                byte[] passwordBytes = Encoding.UTF8.GetBytes( portalPassword );
                // The algorithm created by name is cast to RSACryptoServiceProvider, so a name
                // that maps to another RSA implementation throws InvalidCastException. Encrypt
                // with false uses PKCS#1 v1.5 padding, which limits the password to the key size
                // in bytes minus 11; for a 2048-bit key that is 256 − 11 = 245 UTF-8 bytes.
                using ( RSACryptoServiceProvider rsaChanger = (RSACryptoServiceProvider)RSA.Create( passwordChanger.ScramblingAlgorithmName ) )
                {
                    rsaChanger.FromXmlString( passwordChanger.ScramblingKeyXmlString );
                    passwordChanger.ScrambledPassword = rsaChanger.Encrypt( passwordBytes, false );
                }

                // Runs after ScrambledPassword has been assigned above; the other portal
                // properties are written only after this call returns.
                portal.ApplyPasswordToDepartment( departmentID );
            }


            _Obj.SetProperties( departmentID, properties );
        }

        /// <summary>
        /// Asks the EDMS module's XML export/import interface to apply its XML exchange trigger to
        /// the given user, and disposes the interface afterwards.
        /// </summary>
        private void _AttachUserToXMLByEmailTrigger( DS.OID userID )
        {
            using ( IExportImportDocumentXML xmlByEmail = (IExportImportDocumentXML)_Ext.GetExternalModuleInterface( "EDMS", typeof( IExportImportDocumentXML ).ToString() ) )
            {
                xmlByEmail.ApplyXMLExchangeTriggerForUser( userID );
            }
        }

        /// <summary>
        /// Применение настроек
        /// </summary>
        /// <param name="settings"></param>
        public void ApplySettings( BrimeTroSettings settings )
        {
            // Every check up to the provider length test runs before any object is written, so a
            // rejected call leaves the data unchanged.
            if( settings == null )
                throw new ArgumentNullException( "settings" );

            if( settings.DepartmentsPath == null || settings.DepartmentsPath.Length == 0 )
                throw new ArgumentException( "settings.DepartmentsPath", "settings" );

            ODM.IObjectDataManager obj = _Session.ObjectDataManager;

            // The registrar user has a fixed ID. If an object with that ID already exists,
            // initialization stops with an ApplicationException that carries the object's display
            // name and ID.
            if( obj.GetExistance( _USER_DELOVOD_ID ) )
            {
                string userName = obj.GetObjectDisplayName( _USER_DELOVOD_ID );
                throw new System.ApplicationException( string.Format( Resource.DelovodUserFoundInDB, userName, DS.OIDExtensions.ToStringRepresentation( _USER_DELOVOD_ID ) ) );
            }
            
            // The provider is optional. When given, it must be 40 characters, the same length as
            // the OID strings in the constants below, and it is stored as the default provider of
            // the digital signature providers dictionary.
            if( settings.DigitalSignatureProviderID != null )
            {
                if(settings.DigitalSignatureProviderID.Length!=40)
                    throw new ArgumentException("DigitalSignatureProviderID invalid:"+settings.DigitalSignatureProviderID);
                DS.ObjectProperty dsProp = ObjectPropertyBuilder.Create( OID.FromString( settings.DigitalSignatureProviderID ), ODM.DigitalSignature.Schema.PropertyTags.DefaultProvider );
                _Obj.SetProperties( ODM.DigitalSignature.Schema.Objects.ProvidersDictionary, new DS.ObjectProperty[]{dsProp} );
            }

		    string[] departmentsPath = settings.DepartmentsPath;

            // Each path entry becomes a child of the previous one, starting under the department
            // dictionary folder; only the last entry uses the full office template. For example,
            // with ["Region", "City office"], Region is created under the dictionary with the
            // minimum folders template, and City office is created under Region with the full
            // template. depID then ends as the City office ID.
            DS.OID parentID = DepartmentDictionary.Folder.OID;
            DS.OID depID = OID.Unspecified;
            for( int i = 0; i < departmentsPath.Length; i++ )
            {
                DS.OID templateID = i == departmentsPath.Length - 1 ? _TEMPLATE_FULL_KANCELARIA : _TEMPLATE_MINIMUM_FOLDERS;
                string depName = departmentsPath[ i ];
                parentID = depID = _CreateDepartment( depName, parentID, templateID );
            }

            // The registrar user is created in the deepest department, using the fixed name,
            // login, password and ID constants and the registrar user template.
            User user = new User(
                _Session,
                _USER_DELOVOD_NAME,
                _USER_DELOVOD_LOGIN,
                _USER_DELOVOD_PASS,
                _USER_DELOVOD_ID,
                depID,
                _TEMPLATE_USER_REGISTRATOR );

            user.Validate();

            // Two numerators, one per letter category, are added to the same deepest department.
            _CreateNumerator( depID, CA_IncomingLetter.CategoryId );
            _CreateNumerator( depID, CA_OutgoingLetter.CategoryId );

            _AttachUserToXMLByEmailTrigger( _USER_DELOVOD_ID );


            // Portal settings come straight from the settings object and are also written to the
            // deepest department.
            _ApplyOBTELIXPortalSettings( depID, settings.OBTELIXPortalURL, settings.OBTELIXPortalDepartmentID, settings.OBTELIXPortalOrgID, settings.OBTELIXPortalLogin, settings.OBTELIXPortalPassword );

            // The load tasks run last, after the departments, user and portal settings exist; the
            // address book task is started before the document task.
            _Session.TaskManager.ExecuteTask( BrimeTro.ExternalModule.Schema.Tasks.AddressBookLoadTask );
            _Session.TaskManager.ExecuteTask( BrimeTro.ExternalModule.Schema.Tasks.DocumentLoadTask );
        }

        /// <summary>
        /// Template IDs for the department chain and the registrar user, parsed once when the class
        /// is initialized.
        /// </summary>
        static readonly DS.OID _TEMPLATE_MINIMUM_FOLDERS = OID.FromString("00000004EF98C6C420554B5C96D39BA40A77D865");
        static readonly DS.OID _TEMPLATE_FULL_KANCELARIA = OID.FromString("00000000124297220EA148C882675E740026D3D9");
        static readonly DS.OID _TEMPLATE_USER_REGISTRATOR = OID.FromString("0000000001307D1C59ED4F47B6A79C91A6000044");

        /// <summary>
        /// Fixed ID of the registrar user, used both to detect an earlier run and to create the
        /// user.
        /// </summary>
        static readonly DS.OID _USER_DELOVOD_ID = OID.FromString( "00000000D894DFA4467746ECA6C27F6CA6AE813A" );

        const string _USER_DELOVOD_LOGIN = "dilovod";
        const string _USER_DELOVOD_NAME = "Діловод";
        const string _USER_DELOVOD_PASS = "123";
    }
}
