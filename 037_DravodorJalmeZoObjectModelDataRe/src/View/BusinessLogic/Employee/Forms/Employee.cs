namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Forms
{
    /// <summary>
    /// Name of the employee properties form in the form registry (plug-ins look the form up by it).
    /// </summary>
    public static class Employee
    {
        public static readonly string UniqueName = typeof(EmployeePropertiesControl).FullName;
    }
}
