namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using DepartmentSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;

    /// <summary>
    /// The persons who act on behalf of a department (attribute "Acting actors" of a department),
    /// shown as an object list (the container attribute comes from the form's registration).
    /// Forms of a department's accounts (mail plug-ins) ask it, through <see cref="IActingActors"/>,
    /// to create the user linked to the department when the department is saved.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class ActingActors : ObjectContainerInplaceForm, IActingActors
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(ActingActors).FullName;

        private readonly ActingActorsDeferredSaver _DeferredSaver = new ActingActorsDeferredSaver();

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _DeferredSaver.Attach(ObjectHolder);
        }

        public override void Shutdown()
        {
            _DeferredSaver.Dispose();
            base.Shutdown();
        }

        #region IActingActors

        /// <summary>
        /// Whether the department already has its linked user.
        /// </summary>
        public bool IsLinkedEmployeeExists
        {
            get
            {
                if (ObjectHolder == null)
                    return false;
                var linkedEmployee = ObjectHolder[DepartmentSchema.Attributes.LinkedEmployee.Tag];
                return linkedEmployee != null && linkedEmployee.Exists;
            }
        }

        public bool NeedToCreateLinkedEmployee
        {
            get { return _DeferredSaver.NeedToCreateLinkedEmployee; }
            set
            {
                _DeferredSaver.NeedToCreateLinkedEmployee = value;
                // The form may not have been activated (its tab never shown): watch the holder now.
                if (value && ObjectHolder != null)
                    _DeferredSaver.Attach(ObjectHolder);
            }
        }

        public IActingActorsDeferredSaver DeferredSaver
        {
            get { return _DeferredSaver; }
        }

        /// <summary>
        /// The business-logic interfaces are taken when the linked user is created; nothing to
        /// prepare ahead.
        /// </summary>
        public void PrepareExternalModulesInterfaces()
        {
        }

        #endregion
    }
}
