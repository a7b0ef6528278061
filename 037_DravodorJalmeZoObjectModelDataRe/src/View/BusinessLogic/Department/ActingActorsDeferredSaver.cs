namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    using System;
    using Dravodor.JalmeZo.BusinessLogic;
    using Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// Creates the user linked to a department (IDepartmentManagement2.CreateAssociatedUser) once
    /// the department is saved to the server, when <see cref="NeedToCreateLinkedEmployee"/> is set,
    /// and then raises <see cref="OnSaveCompleted"/> with the new user.
    /// </summary>
    public class ActingActorsDeferredSaver : IActingActorsDeferredSaver, IDisposable
    {
        private IObjectHolder _Department;

        public event ActingActorsDeferredSaverEventHandler OnSaveCompleted;

        /// <summary>
        /// Whether the linked user is created after the next save.
        /// </summary>
        public bool NeedToCreateLinkedEmployee { get; set; }

        /// <summary>
        /// Watches the department holder's saves.
        /// </summary>
        public void Attach(IObjectHolder department)
        {
            _Detach();
            _Department = department;
            if (_Department == null)
                return;
            _Department.AfterSave += _Department_AfterSave;
            _Department.Disposing += _Department_Disposing;
        }

        private void _Department_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (!e.Succeeded || !e.SavingToServer || !NeedToCreateLinkedEmployee || _Department == null)
                return;
            NeedToCreateLinkedEmployee = false;

            var businessLogic = (IBusinessLogic2)_Department.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", "Business logic 2");
            DS.OID userOID;
            using (businessLogic)
            {
                userOID = ((IDepartmentManagement2)businessLogic.DepartmentManagement).CreateAssociatedUser(_Department.Id);
            }

            ActingActorsDeferredSaverEventHandler handler = OnSaveCompleted;
            if (handler != null)
                handler(this, new ActingActorsDeferredSaverEventArgs(userOID));
        }

        private void _Department_Disposing(object sender, EventArgs e)
        {
            _Detach();
        }

        private void _Detach()
        {
            if (_Department == null)
                return;
            _Department.AfterSave -= _Department_AfterSave;
            _Department.Disposing -= _Department_Disposing;
            _Department = null;
        }

        public void Dispose()
        {
            _Detach();
        }
    }
}
