namespace JalmeZo.Web.Models
{
    /// <summary>
    /// Edit mode for a form, container or toolbar
    /// </summary>
    public enum EditMode
    {
        /// <summary>
        /// Object will be in view and edit mode
        /// </summary>
        ViewAndEdit,
        /// <summary>
        /// Object will be in view only mode
        /// </summary>
        ViewOnly,
        /// <summary>
        /// Object will be in edit mode
        /// </summary>
        EditOnly,
        /// <summary>
        /// Object will be in view and edit mode and view mode will also contain non editable properties that are hidden from the user
        /// </summary>
        ViewSystemAndEdit,
        /// <summary>
        /// Object will be in edit mode only without buttons
        /// </summary>
        EditOnlyWithoutButton,
        /// <summary>
        /// Object will be in edit mode only without lock object (without possibility to discard changes or save)
        /// </summary>
        EditOnlyWithoutLockObject,
        SelectMode,
        MultiSelectMode
    }
}
