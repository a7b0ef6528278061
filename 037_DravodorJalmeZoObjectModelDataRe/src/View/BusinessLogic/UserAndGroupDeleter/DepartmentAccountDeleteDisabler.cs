namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserAndGroupDeleter
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

    /// <summary>
    /// Invisible form of a department account window: a department account is deleted together
    /// with its department, so the window's delete action is hidden.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class DepartmentAccountDeleteDisabler : BasePropertiesControl
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqName = typeof(DepartmentAccountDeleteDisabler).FullName;

        /// <summary>
        /// No visible part.
        /// </summary>
        public override Control Control
        {
            get { return null; }
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            if (InplaceFormCollectionContainer != null)
                InplaceFormCollectionContainer.ActionDeleteVisibility = false;
        }
    }
}
