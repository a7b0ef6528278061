namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// Mode of the person editor
    /// </summary>
    public enum PhysicalPersonEditorType
    {
        /// <summary>
        /// The numeric values are set explicitly.
        /// </summary>
        New = 0,
        OpenView = 1,
        OpenEdit = 2,
    }
}
