/*
 * Holds the iCalendar data of one stored object and moves it between the object's
 * BodyOfTheCalendar property and memory. Load reads the property, either inline as bytes or
 * through a stream when the value is too big. CalculationDayOff and DeleteEvent change the
 * in-memory calendar, and Save writes it back as UTF-8 text. _Calendar stays null until Load runs
 * with a non-null holder, so the editing methods and Save need Load first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dravodor.JalmeZo.ObjectModel.Data;
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar
{
    public class Calendar
    {
        /// <summary>
        /// MAPI error code returned when a property value is too big to be delivered inline.
        /// </summary>
        private const int MAPI_E_TOO_BIG = unchecked((int)0x80040305);

        #region Public fields

        /// <summary>
        /// Replaced by Load, changed by CalculationDayOff and DeleteEvent, and serialized by Save.
        /// </summary>
        public iCalendar _Calendar;
        public IObjectHolder _ObjectHolder;

        #endregion Public fields

        #region Public Constructor

        public Calendar(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
        }

        #endregion Public Constructor

        #region Public methods

        public void Load()
        {
            // With no holder, _Calendar is left as it was, which is null if Load never ran.
            if (_ObjectHolder == null)
                return;

            // Starts from an empty calendar, so a missing or unreadable property still leaves a
            // usable calendar.
            _Calendar = new iCalendar();

            IJalmeZoSession session = _ObjectHolder.Session;
            DS.OID[] oids = new DS.OID[] { _ObjectHolder.Id };
            IPropertyValueHolder[][] body = session.GetObjectsProperties(oids, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Calendar.Attributes.BodyOfTheCalendar.Tag });

            // One OID and one tag were requested, so the single result is at [0][0].
            IPropertyValueHolder p = body[0][0];

            if (p.Exists == false)
                return;

            if (p.Property.Discriminator == DS.ptBinary.ConstVal)
            {
                byte[] b = p.Property.GetbinVal();
                MemoryStream ms = new MemoryStream(b);
                _Calendar = iCalendar.LoadFromStream(ms);
            }
            else if (p.Property.Discriminator == DS.ptError.ConstVal && p.Property.GetlErr() == MAPI_E_TOO_BIG)
            {
                using (Stream s = StreamAccessOptimizer.WrapStream(_ObjectHolder.Session.ObjectDataManager.UpdateBinaryStream(_ObjectHolder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Calendar.Attributes.BodyOfTheCalendar.Tag, BinaryStreamAccessMode.Read)))
                {
                    _Calendar = iCalendar.LoadFromStream(s);
                }
            }
        }

        public void Save()
        {
            IObjectPropertyHolder bodyOfTheCalendarProperty = _ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Calendar.Attributes.BodyOfTheCalendar.Tag];

            using (Stream s = bodyOfTheCalendarProperty.OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
            {
                DDay.iCal.Serialization.iCalendarSerializer serializer = new DDay.iCal.Serialization.iCalendarSerializer(_Calendar);
                serializer.Serialize(s, System.Text.Encoding.UTF8);
                // Cuts the stream where serialization ended, so no bytes of an earlier, longer
                // body remain after the new text.
                s.SetLength(s.Position);
            }
        }

        public void CalculationDayOff()
        {
            Dictionary<DateTime, object> cal = new Dictionary<DateTime, object>();

            // Records each event's start date. Only the start is used, so the later days of
            // multi-day or recurring events do not count.
            for (int i = 0; i < _Calendar.Events.Count; i++)
            {
                cal[_Calendar.Events[i].Start.Date] = new object();
            }

            int year = DateTime.Now.Year;
            // Walks every day of the current year. The loop ends once AddDays steps into the next
            // year.
            for (DateTime dt = new DateTime(year, 01, 01); dt.Year == year; dt = dt.AddDays(1))
            {
                if (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday)
                {
                    object o;
                    // A weekend day gets a one-day DayOff event only when no event starts on it. A
                    // Saturday that already has an event is skipped.
                    if (cal.TryGetValue(dt, out o) == false)
                    {
                        // _Calendar is passed to the constructor, and the event is not added
                        // anywhere else here.
                        Event ev = new Event(_Calendar);
                        ev.UID = new Text();
                        ev.UID = Guid.NewGuid().ToString();
                        ev.Start = new iCalDateTime(dt);
                        ev.End = ev.Start.AddDays(1);
                        ev.Summary = Resources.DayOff;
                    }
                }
            }
        }

        /// <summary>
        /// selectedDate must carry no time of day, because it is compared with Date values, which
        /// are midnight.
        /// </summary>
        public void DeleteEvent(DateTime selectedDate)
        {
            iCalDateTime start = new iCalDateTime(selectedDate.Year, 1, 1);
            iCalDateTime end = new iCalDateTime(selectedDate.Year, 12, 31);

            for (int i = 0; i < _Calendar.Events.Count; i++)
            {
                Event ev = _Calendar.Events[i];

                // Occurrences are searched only within selectedDate's year, from January 1 to
                // December 31.
                List<Occurrence> occur = ev.GetOccurrences(start, end);
                if (occur.Count > 0)
                {
                    for (int j = 0; j < occur.Count; j++)
                    {
                        DateTime dt = occur[j].Period.StartTime.Date;
                        if (dt.Equals(selectedDate))
                        {
                            // Removes the whole event, including all of its other occurrences.
                            // Only the first matching event is removed.
                            _Calendar.RemoveChild(ev);

                            return;
                        }
                    }
                }

                // Fallback for an event whose own start date matches even though it had no
                // matching occurrence in that year.
                if (selectedDate.Equals(ev.Start.Date))
                {
                    _Calendar.RemoveChild(ev);

                    return;
                }
            }
        }

        #endregion Public methods

    }
}
