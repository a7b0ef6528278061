namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    public partial class ObjectContainerInplaceForm
    {
        // The container's standard actions under the names subclasses use (037's DigitalSignature, DocumentSignature,
        // DocumentRegistration forms; plug-ins 112, 212, 213); null until InitializeActionsButtons has created them.
        protected FUIS.Action _ActionCreateObject { get { return _FindFUISActionByName(InplaceForm.Actions.CreateObject); } }
        protected FUIS.Action _ActionDeleteReference { get { return _FindFUISActionByName(InplaceForm.Actions.DeleteObjectsReferences); } }
        protected FUIS.Action _ActionOpenObject { get { return _FindFUISActionByName(InplaceForm.Actions.OpenObjects); } }
        protected FUIS.Action _ActionAppendReference { get { return _FindFUISActionByName(InplaceForm.Actions.AppendReferences); } }
        protected FUIS.Action _ActionManageVirtuality { get { return _FindFUISActionByName(InplaceForm.Actions.ManageVirtuality); } }
        protected FUIS.Action _ActionPreviewManage { get { return _FindFUISActionByName(InplaceForm.Actions.PreviewManageButton); } }
    }
}
