namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human.Forms
{
    /// <summary>
    /// Name of the common (personal data) properties form of a person in the form registry (plug-ins look the form up by it).
    /// </summary>
    public static class Common
    {
        public static readonly string UniqueName = typeof(CommonPropertyControl).FullName;
    }
}
