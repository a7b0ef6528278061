namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    using System;
    using Dravodor.JalmeZo.BusinessLogic;
    using Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// Applies a department's template and public folders through the business-logic department
    /// management (IDepartmentManagement.Change) once the department object itself is saved.
    /// A new department: <see cref="SetDataForCreation"/> gives the holder its name and keeps the
    /// template and folders; after the holder's first successful save to the server (which creates
    /// the object), the template is applied to it. An existing department: <see cref="Save"/> applies
    /// the pending data at once.
    /// Errors are shown in a message box with <see cref="DefaultErrorMsgBoxCaption"/>.
    /// </summary>
    public class ObjectHolderDefferedSaver : IDisposable
    {
        private IObjectHolder _ObjectHolder;
        private IDepartmentManagement _DepartmentManagement;
        private DS.OID _TemplateOID;
        private DS.OID[] _PublicFolders;
        private bool _HasData;

        /// <summary>
        /// Caption of the message box that reports a failed save.
        /// </summary>
        public string DefaultErrorMsgBoxCaption { get; set; }

        /// <summary>
        /// True once the saver was disposed.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// The department holder the saver works for.
        /// </summary>
        protected IObjectHolder ObjectHolder
        {
            get { return _ObjectHolder; }
        }

        /// <summary>
        /// Attaches the saver to the department holder: the pending data is applied after the
        /// holder's next successful save to the server.
        /// </summary>
        public void Attach(IObjectHolder objectHolder)
        {
            _Detach();
            _ObjectHolder = objectHolder;
            if (_ObjectHolder == null)
                return;
            _ObjectHolder.AfterSave += _ObjectHolder_AfterSave;
            _ObjectHolder.Disposing += _ObjectHolder_Disposing;
        }

        /// <summary>
        /// Data for a new department: its name (written to the holder, so the holder's save stores
        /// it), the template and the chosen public folders of the template (null: the template's own).
        /// </summary>
        public void SetDataForCreation(IDepartmentManagement departmentManagement, DS.OID templateOID, string name, DS.OID[] publicFolders)
        {
            if (_ObjectHolder != null && name != null)
            {
                IObjectPropertyHolder displayName = _ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
                if (displayName != null)
                    displayName.StringValue = name.Trim();
            }
            SetData(departmentManagement, templateOID, publicFolders);
        }

        /// <summary>
        /// Keeps the data that <see cref="Save"/> applies.
        /// </summary>
        protected void SetData(IDepartmentManagement departmentManagement, DS.OID templateOID, DS.OID[] publicFolders)
        {
            _DepartmentManagement = departmentManagement;
            _TemplateOID = templateOID;
            _PublicFolders = publicFolders;
            _HasData = departmentManagement != null;
        }

        /// <summary>
        /// Applies the pending template and public folders to the department (nothing when no data
        /// is pending) and detaches from the holder.
        /// </summary>
        public void Save()
        {
            try
            {
                if (_HasData && _ObjectHolder != null && !_ObjectHolder.IsNew)
                {
                    _HasData = false;
                    _DepartmentManagement.Change(_ObjectHolder.Id, _ObjectHolder.Category.Id, _TemplateOID,
                        _PublicFolders ?? new DS.OID[0]);
                }
            }
            catch (Exception ex)
            {
                FUIS.ErrorUI.ExceptionForm.ShowException(ex, DefaultErrorMsgBoxCaption);
            }
            finally
            {
                if (_ObjectHolder == null || !_ObjectHolder.IsNew)
                    _Detach();
            }
        }

        private void _ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (e.Succeeded && e.SavingToServer)
                Save();
        }

        private void _ObjectHolder_Disposing(object sender, EventArgs e)
        {
            _Detach();
        }

        private void _Detach()
        {
            if (_ObjectHolder == null)
                return;
            _ObjectHolder.AfterSave -= _ObjectHolder_AfterSave;
            _ObjectHolder.Disposing -= _ObjectHolder_Disposing;
            _ObjectHolder = null;
        }

        public void Dispose()
        {
            _Detach();
            _DepartmentManagement = null;
            _HasData = false;
            Disposed = true;
        }
    }
}
