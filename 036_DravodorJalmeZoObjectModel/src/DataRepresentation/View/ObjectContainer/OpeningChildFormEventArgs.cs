using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Raised before a container opens the form of one of its objects; setting Cancel keeps the
    /// form from being shown.
    /// </summary>
    public class OpeningChildFormEventArgs : CancelEventArgs
    {
        public OpeningChildFormEventArgs(IWindowForm windowForm, IObjectHolder objectHolder)
        {
            WindowForm = windowForm;
            ObjectHolder = objectHolder;
        }

        public IWindowForm WindowForm { get; private set; }

        public IObjectHolder ObjectHolder { get; private set; }
    }
}
