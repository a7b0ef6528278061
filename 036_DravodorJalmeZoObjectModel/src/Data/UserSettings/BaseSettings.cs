/*
 * Tracks whether a settings object has unsaved changes with a Dirty flag that subclasses can
 * override and XML serialization skips.
 */
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings
{
    public abstract class BaseSettings
    {
        [XmlIgnore]
        public virtual bool Dirty { get; protected set; }

        public virtual void SetDirty()
        {
            Dirty = true;
        }
        public void ResetDirty()
        {
            Dirty = false;
        }
    }
}
