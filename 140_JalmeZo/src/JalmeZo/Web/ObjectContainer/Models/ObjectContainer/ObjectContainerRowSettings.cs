/*
 * Passes one grid row to the row view: its object, the shared column and container settings, and
 * its zero-based position.
 */
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ObjectContainerRowSettings
    {
        public IObjectHolder ObjectHolder { get; set; }

        public ObjectContainerColumnSettings ObjectContainerColumnSettings { get; set; }

        public ObjectContainerSettings ObjectContainerSettings { get; set; }

        public int Index { get; set; }
    }
}
