namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    /// <summary>
    /// Signature for the event raised when a deferred save of acting actors completes.
    /// </summary>
    public delegate void ActingActorsDeferredSaverEventHandler(object sender, ActingActorsDeferredSaverEventArgs e);

    /// <summary>
    /// Supports creation of indirect objects (department actors) by JalmeZoUser. Handles notification about completition of the
    /// deffered save.
    /// </summary>
    public interface IActingActors
    {
        /// <summary>
        /// Gets the linked employee exists.
        /// </summary>
        /// <value><c>true</c> if this instance is linked emloyee exists; otherwise, <c>false</c>.</value>
        bool IsLinkedEmployeeExists { get; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [need to create linked employee].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [need to create linked employee]; otherwise, <c>false</c>.
        /// </value>
        bool NeedToCreateLinkedEmployee { get; set; }

        /// <summary>
        /// Gets the deferred saver.
        /// </summary>
        /// <value>The deferred saver.</value>
        IActingActorsDeferredSaver DeferredSaver { get; }

        /// <summary>
        /// Prepares the external modules interfaces.
        /// </summary>
        void PrepareExternalModulesInterfaces();
    }

    /// <summary>
    /// Handles notification about deffered save completition.
    /// </summary>
    public interface IActingActorsDeferredSaver
    {
        /// <summary>
        /// Raised after the deferred save has completed.
        /// </summary>
        event ActingActorsDeferredSaverEventHandler OnSaveCompleted;
    }
}
