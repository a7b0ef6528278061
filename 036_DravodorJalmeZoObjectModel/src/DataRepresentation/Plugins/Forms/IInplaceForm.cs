using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Extends form space interface for adding ability to use inplace forms.
    /// </summary>
    public interface IInplaceForm : IForm, IDisposable
    {
        /// <summary>
        /// Returns inplace control, which will be installed into parent container.
        /// </summary>
        /// <remarks>
        /// You have not to refer on this control. Each method on this reference
        /// will be called by context in which inplace form was opened - for example -
        /// FormDesigner designs this control.
        /// </remarks>
        Control Control { get; }
        /// <summary>
        /// Inplace form interface for ability to:
        ///     -Change caption of ParentFormView
        ///     -Change icon of ParentFormView
        /// </summary>
        /// <param name="inplaceFormView">Created inplace formview for this particullary object.</param>
        void InstallInContainerComplete(IInplaceFormView inplaceFormView);
        /// <summary>
        /// Called, when form is activated.
        /// </summary>
        void Activate();
        /// <summary>
        /// Called, when form is deactivated.
        /// </summary>
        void Deactivate();
        /// <summary>
        /// Called when FormContainer will hosted by any IInplaceFormCollectionContainer associate.
        /// </summary>
        /// <param name="inplaceFormCollectionContainer">Hoster.</param>
        void SetInplaceFormContainer(IInplaceFormCollectionContainer inplaceFormCollectionContainer);
    }
}
