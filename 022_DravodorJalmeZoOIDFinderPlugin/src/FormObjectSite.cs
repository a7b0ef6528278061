/*
 * Wraps a window form's object site so that a successful save or delete also refreshes a parent
 * inplace form's control. Any status other than Done passes through unchanged and leaves the
 * parent untouched.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.OIDFinder.Plugin {
    class FormObjectSite : WindowFormObjectSite {
        private IInplaceForm _ParentForm;

        public FormObjectSite(IWindowForm form, IObjectHolder holder, IInplaceForm parentForm)
            : base(form, holder) {
            _ParentForm = parentForm;
        }

        public override ActionStatus SaveObject() {
            // The base save runs first, and the parent is refreshed only after it reports Done, so
            // it shows the persisted state.
            return _RefreshParentForm(base.SaveObject());
        }

        public override ActionStatus DeleteObject() {
            return _RefreshParentForm(base.DeleteObject());
        }

        private ActionStatus _RefreshParentForm(ActionStatus actionStatus) {
            if (actionStatus == ActionStatus.Done)
                _ParentForm.Control.Refresh();
            return actionStatus;
        }
    }
}
