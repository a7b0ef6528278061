/*
 * Provides an in-place form whose start initialization action runs the first-start setup.
 * ActionPerform routes that action name to _PerformStartInit, which checks that no departments
 * exist yet and that the EDMS module is started. It then asks for a settings XML file through
 * FormStartInit, deserializes it and passes it to FirstStartInitialization.ApplySettings under a
 * wait cursor. Any failure along the way is shown in an exception dialog and is not thrown to the
 * caller.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS.ErrorUI;


using BrimeTro.ExternalModule.StartSettings;

namespace BrimeTro.Plugin
{
    /// <summary>
    /// Форма керування бібліотекою
    /// </summary>
    [ToolboxItem( false ),
    Browsable( false )]
    public partial class LibraryManagementForm : BasePropertiesControl
    {
        /// <summary>
        /// Дія початкової ініціалізації
        /// </summary>
        public const string ACTION_START_INITIALIZATION = "BrimeTro.Library.Start initialization";

        /// <summary>
        /// Конструктор
        /// </summary>
        public LibraryManagementForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a message and returns false when the department dictionary already holds any
        /// department, or when the EDMS module is not in the Started state. A module lookup that
        /// throws is reported the same way, with the exception message appended.
        /// </summary>
        private bool _ValidatePrereq()
        {
            ODM.IObjectDataManager objMan = Session.ObjectDataManager;
            IManager extMan = Session.ExternalModuleManager;
            if( objMan.GetChildrenCount( DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag, new DS.TableRestriction() ) > 0 )
            {
                MessageBox.Show( this, Resource.InitializationCantBeAppliedDepartmentsFound, Resource.StartInitializationText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                return false;
            }

            try
            {
                if( extMan.GetExternalModuleByName( "EDMS" ).Status != ExternalModuleInformation.StatusEnum.Started )
                {
                    MessageBox.Show( this, Resource.InitializationCantBeAppliedEDMSModuleNotRunning, Resource.StartInitializationText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                    return false;
                }
            }
            catch( Exception e )
            {
                MessageBox.Show( this, Resource.InitializationCantBeAppliedEDMSModuleNotRunning+Environment.NewLine+e.Message, Resource.StartInitializationText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                return false;
            }

            return true;
        }

        void _PerformStartInit()
        {
            try
            {
                if( !_ValidatePrereq() )
                    return;

                BrimeTroSettings settings;
                // The dialog is disposed before the long setup starts; only the chosen file is
                // read into settings before the block ends. Cancelling the dialog ends the action
                // without any change.
                using ( FormStartInit fmStartInit = new FormStartInit() )
                {
                    if ( fmStartInit.ShowDialog( this ) != DialogResult.OK )
                        return;

                    settings = BrimeTroSettings.Deserialize( fmStartInit.XMLFileName );
                }

                using ( new Dravodor.FUIS.SystemWaitCursor() )
                {
                    // The wait cursor is restored when the block ends, including when
                    // ApplySettings throws.
                    FirstStartInitialization fsi = new FirstStartInitialization( Session.Session );
                    fsi.ApplySettings( settings );
                }


                MessageBox.Show( this, Resource.InitDone, Resource.StartInitializationText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
            }
            catch( Exception ex )
            {
                // Errors from deserialization and from every setup step land here, so the success
                // message appears only when ApplySettings returns normally.
                ExceptionForm.ShowException( ex, Resource.StartInitializationText );
            }
        }

        /// <summary>
        /// Действие
        /// </summary>
        /// <param name="actionUniqueName">Уникальный идентификатор действия</param>
        public override void ActionPerform( string actionUniqueName )
        {
            // The base handler runs first for every action; only an exact match of the action name
            // starts initialization.
            base.ActionPerform( actionUniqueName );

            if( actionUniqueName == ACTION_START_INITIALIZATION )
                _PerformStartInit();
        }
    }
}
