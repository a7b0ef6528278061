/*
 * Holds a single settable ObjectContainerSettings value, with no other logic.
 */
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.EDMS.Models.Resolution
{
    public class ResolutionObjectContainerSettings
    {
        public ObjectContainerSettings ObjectContainerSettings { get; set; }
    }
}
