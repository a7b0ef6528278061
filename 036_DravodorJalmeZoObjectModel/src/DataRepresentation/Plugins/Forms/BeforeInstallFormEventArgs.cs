/*
 * Cancelable event data that carries the IFormInfo of a form about to be installed. The form info
 * is set once, at construction.
 */
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms {
    public class BeforeInstallFormEventArgs : CancelEventArgs {
        private IFormInfo _FormInfo;

        public BeforeInstallFormEventArgs(IFormInfo formInfo) {
            _FormInfo = formInfo;
        }

        public IFormInfo FormInfo { get { return _FormInfo; } }
    }
}
