/*
 * Stores which route point closure notifications apply, as an int that goes into XML with a flags
 * enum view over it. The enum property casts to and from that int, so every change goes through
 * the one setter that marks the object dirty.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Route
{
    [Serializable()]
    public class RoutePointSettings : BaseSettings
    {
        private int _NotifyPointClosed;
        public  RoutePointSettings()
        {
            _NotifyPointClosed = 0;
        }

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
        [XmlIgnore()]
        public NotifyPointClosedType NotifyPointClosed
        {
            get
            {
                // Any int casts to the enum, even a value outside the defined flags.
                return (NotifyPointClosedType)NotifyPointClosedData;
            }
            set
            {
                NotifyPointClosedData = (int)value;
            }
        }
    }
    [Flags()]
    public enum NotifyPointClosedType
    {
        None = 0,
        Agree = 1,
        NotAgree = 2,
        /// <summary>
        /// All is Agree | NotAgree, that is 1 | 2 = 3.
        /// </summary>
        All = 3
    }
}
