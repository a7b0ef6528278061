/*
 * Base for settings groups that track unsaved edits: derived setters raise Dirty, and loading or
 * saving code clears it through ResetDirty.
 */
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings
{
    public abstract class BaseSettings
    {
        [XmlIgnore]
        public virtual bool Dirty
        {
            get;
            protected set;
        }

        public virtual void SetDirty()
        {
            this.Dirty = true;
        }

        public void ResetDirty()
        {
            this.Dirty = false;
        }
    }
}
