using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Opens objects that belong to an external session (a session other than the container's)
    /// in that session's windows. This client opens every object in the container's own session:
    /// no external session is kept, so Open finds none and the caller opens the object itself.
    /// </summary>
    internal class ExternalSessionManager
    {
        /// <summary>
        /// The window of the object in its external session, or null (with a null objectHolder)
        /// when no external session holds it.
        /// </summary>
        public IWindowForm Open(IJalmeZoSession session, DS.OID objectOID, out IObjectHolder objectHolder)
        {
            objectHolder = null;
            return null;
        }
    }
}
