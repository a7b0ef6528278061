/*
 * Stores how the user is notified when a route point closes. The value is kept as an int so the
 * XML holds a number. NotifyPointClosed is a typed, XML-ignored view over that int, and it raises
 * Dirty only through the int setter.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.Route
{
    [Serializable]
    public class RoutePointSettings : BaseSettings
    {
        public RoutePointSettings()
        {
            // Written straight to the field, so a new instance is not Dirty.
            this._NotifyPointClosed = (int)NotifyPointClosedType.None;
        }

        int _NotifyPointClosed;

        public int NotifyPointClosedData
        {
            get
            {
                return _NotifyPointClosed;
            }
            set
            {
                if (_NotifyPointClosed != value)
                {
                    this.Dirty = true;
                }
                _NotifyPointClosed = value;
            }
        }

        [XmlIgnore]
        public NotifyPointClosedType NotifyPointClosed
        {
            get
            {
                // The cast does no validation, so a stored number with no matching enum member is
                // returned unchanged.
                return (NotifyPointClosedType)this.NotifyPointClosedData;
            }
            set
            {
                this.NotifyPointClosedData = (int)value;
            }
        }
    }
}
