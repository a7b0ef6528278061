namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    /// <summary>
    /// Names of the route forms in the form registry (plug-ins look the forms up by them).
    /// </summary>
    public static class FormsNames
    {
        public static class DesignerForm
        {
            public static readonly string UniqueName = typeof(Form.DesignerForm).FullName;
        }
    }
}
