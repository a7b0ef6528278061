using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Simple;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
    /// <summary>
    /// Permissions of one object for SetupObjectACLForm: the actor list with the detailed rights of
    /// the selected actor, loaded and saved through IPersistObject.
    /// </summary>
    [ToolboxItem(false)]
    internal class ObjectACLManagment : SimpleACLControl, IPersistObject
    {
        public event EventHandler DirtyChanged;

        public ObjectACLManagment()
        {
            OnValueChanged += (sender, e) => _FireDirtyChanged();
        }

        public bool IsNewObject
        {
            get { return false; }
        }

        /// <summary>
        /// Permissions can only be set on an object that the server already holds.
        /// </summary>
        public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            throw new NotSupportedException();
        }

        public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            Initialize(loadedObject);
            Extended = true;
            Load();
            _FireDirtyChanged();
        }

        public bool CanSave
        {
            get { return !ReadOnly; }
        }

        ActionStatus IPersistObject.Save()
        {
            try
            {
                Save();
            }
            catch (Exception exc)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, Text);
                return ActionStatus.Failed;
            }
            _FireDirtyChanged();
            return ActionStatus.Done;
        }

        public void SaveCompleted()
        {
        }

        public bool DeleteAllowed
        {
            get { return false; }
        }

        public ActionStatus Delete()
        {
            return ActionStatus.Ignored;
        }

        public void DeleteCompleted()
        {
        }

        /// <summary>
        /// Selects the actor's row; an actor that is not in the list leaves the selection as it is.
        /// </summary>
        public void SelectActor(DS.OID actorOID)
        {
            foreach (DataGridViewRow row in _DataGridViewActors.Rows)
            {
                if (row.Tag is DS.OID && Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals((DS.OID)row.Tag, actorOID))
                {
                    row.Selected = true;
                    _DataGridViewActors.CurrentCell = row.Cells[1];
                    return;
                }
            }
        }

        private void _FireDirtyChanged()
        {
            if (DirtyChanged != null)
                DirtyChanged(this, EventArgs.Empty);
        }
    }
}
