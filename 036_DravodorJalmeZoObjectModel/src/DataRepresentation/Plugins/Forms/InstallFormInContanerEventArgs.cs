using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms {
    /// <summary>
    /// A class to hold arguments for if form is install in container successfuly
    /// </summary>
    public class InstallFormInContanerEventArgs : EventArgs {
        /// <summary>
        /// Carries the in-place view into which the form has just been installed.
        /// </summary>
        public InstallFormInContanerEventArgs(IInplaceFormView inplaceFormView) {
            InplaceFormView = inplaceFormView;
        }

        public IInplaceFormView InplaceFormView { get; private set; }
    }
}
