using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Signal event InplaceFormActivationChanged.
	/// </summary>
	public delegate void InplaceFormActivationChanged();
    /// <summary>
    /// All InplaceFormViews are created by one InplaceForm class,
    /// and all instances of this class except one are created,
    /// using prototype pattern.
    /// This interface works as proxy between InplaceForm instance
    /// and FormContainer.
    /// </summary>
    public interface IInplaceFormView
    {
        /// <summary>
        /// Return form info associated with this form view.
        /// For example CustomerRelationshipManagement.CustomerDetailForm
        /// </summary>
        IFormInfo FormInfo { get; }
        /// <summary>
        /// Return unique name of form info.
        /// </summary>
        string FormUniqueName { get; }
        /// <summary>
        /// Return Inplace form owner.
        /// </summary>
        IInplaceForm InplaceForm { get; }
        /// <summary>
        /// Return persist object fo this form view.
        /// </summary>
        IPersistObject PersistObject { get; }
        /// <summary>
        /// Desides, if the form instance has to me enabled or not.
        /// </summary>
        bool Enabled { get; set; }
        /// <summary>
        /// Form caption - FormContainer hold all names of tabs,
        /// but in this case it obtains the caption from this
        /// interface.
        /// </summary>
        string Caption { get; set; }
        /// <summary>
        /// Icon, which will be added to image list in FormContainer. This image list
        /// is used for tabs icon in FormContainer control.
        /// </summary>
        Icon Icon { get; set; }
        /// <summary>
        /// Activate inplace form.
        /// </summary>
        void Activate();
        /// <summary>
        /// Return true, when was called Activate.
        /// </summary>
        bool WasActivated { get; }
        /// <summary>
        /// Returns true if the form is installed.
        /// </summary>
        bool Installed { get; }
        /// <summary>
        /// Occurs, when user activates tab with this inplace form.
        /// </summary>
        event InplaceFormActivationChanged OnInplaceFormActivated;
        /// <summary>
        /// Occurs, when user deactivates tab with this inplace form.
        /// </summary>
        event InplaceFormActivationChanged OnInplaceFormDeactivated;
    }
}
