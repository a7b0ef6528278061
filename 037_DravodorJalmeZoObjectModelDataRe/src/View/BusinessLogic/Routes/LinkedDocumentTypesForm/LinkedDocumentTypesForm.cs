/*
 * An embedded object-container form that shows the linked document types attribute of the held
 * route object with a fixed icon, and that keeps the create-object action hidden in each of its
 * three action-button overrides. When no action manager is set, or it has no such action, those
 * overrides change nothing.
 */
using System.ComponentModel;
using System.Drawing;
using ADP = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.LinkedDocumentTypesForm {

    public partial class LinkedDocumentTypesForm : ObjectContainerInplaceForm {

        #region .ctor

        /// <summary>
        /// Конструктор.
        /// </summary> 
        public LinkedDocumentTypesForm( ) {
            InitializeComponent( );
            }
        #endregion

        #region IInplaceForm

        /// <summary>
        /// The create action is hidden here before the base initialization runs.
        /// </summary>
        protected override void InitializeActionsButtons( ) {
            var actionCreateObject = _FindActionByName( ObjectContainer.InplaceForm.Actions.CreateObject );
            if ( actionCreateObject != null ) {
                actionCreateObject.Visible = false;
                }
            base.InitializeActionsButtons( );
            }
        /// <summary>
        /// The action is hidden after the base update, so whatever visibility that update assigns
        /// to it is overwritten.
        /// </summary>
        protected override void UpdateActionsButtons( ) {
            base.UpdateActionsButtons( );
            var actionCreateObject = _FindActionByName( ObjectContainer.InplaceForm.Actions.CreateObject );
            if ( actionCreateObject != null ) {
                actionCreateObject.Visible = false;
                }
            }
        /// <summary>
        /// The action is hidden after the base call, so it stays hidden whichever flags are passed
        /// in.
        /// </summary>
        protected override void _UpdateActionsVisibility( bool containerByObjectReferences, bool isObjectCreationInContainerAllowed ) {
            base._UpdateActionsVisibility( containerByObjectReferences, isObjectCreationInContainerAllowed );
            var actionCreateObject = _FindActionByName( ObjectContainer.InplaceForm.Actions.CreateObject );
            if ( actionCreateObject != null ) {
                actionCreateObject.Visible = false;
                }
            }
        #endregion
        public override Icon FormIcon {
            get { return Resource.image_DocTypeIco; }
            set { base.FormIcon = value; }
            }
        /// <summary>
        /// With no held object this returns null; otherwise it looks up the route's linked document
        /// types attribute in the held object's category by its tag.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute {
            get { if ( ObjectHolder == null ) return null;
            return ObjectHolder.Category[ Route.Attributes.LinkedDocumentTypes.Tag ];
            }
            }
        /// <summary>
        /// Returns null when no action manager is set, so every caller checks the result before
        /// using it.
        /// </summary>
        ADP.IAction _FindActionByName(string name) {
            if ( _ActionManager == null ) {
                return null;
                }
            return _ActionManager.FindAction( name );
            }

        public static readonly string UniqueName = typeof(LinkedDocumentTypesForm).ToString( );
    }
}
