/*
 * Keeps an iCalendar in memory for one stored object and reads it from and writes it to that
 * object's calendar-body property. Load must run before any other member, because the rest use
 * _Calendar without a null check. CalculationDayOff and DeleteEvent change only the in-memory
 * calendar, and Save writes the result back.
 */
using DDay.iCal;
using DDay.iCal.Components;
using DDay.iCal.DataTypes;
using DDay.iCal.Serialization;
using DDay.iCal.Serialization.iCalendar.Components;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Calendar.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.Calendar.Plugin
{
    internal class Calendar
    {
        public iCalendar _Calendar;
        public IObjectHolder _ObjectHolder;

        public Calendar(IObjectHolder objectHolder)
        {
            this._ObjectHolder = objectHolder;
        }

        /// <summary>
        /// With no object holder, _Calendar stays unset. If the property does not exist, it becomes
        /// a new empty calendar.
        /// </summary>
        public void Load()
        {
            if (this._ObjectHolder == null)
                return;
            this._Calendar = new iCalendar();
            IPropertyValueHolder propertyValueHolder = this._ObjectHolder.Session.GetObjectsProperties(new DS.OID[1]
            {
        this._ObjectHolder.Id
            }, new DS.TPropertyTag[1]
            {
        BodyOfTheCalendar.Tag
            })[0][0];
            if (!propertyValueHolder.Exists)
                return;
            // The property value is read in one of two ways. A discriminator of 258 takes the
            // bytes from the property itself. A discriminator of 10 with that exact error code
            // reads them through a binary stream instead. Any other value leaves the empty
            // calendar.
            if (propertyValueHolder.Property.Discriminator == (short)258)
            {
                this._Calendar = iCalendar.LoadFromStream((Stream)new MemoryStream(propertyValueHolder.Property.GetbinVal()));
            }
            else
            {
                if (propertyValueHolder.Property.Discriminator != (short)10 || propertyValueHolder.Property.GetlErr() != -2147220731)
                    return;
                using (Stream inputStream = (Stream)StreamAccessOptimizer.WrapStream(this._ObjectHolder.Session.ObjectDataManager.UpdateBinaryStream(this._ObjectHolder.Id, BodyOfTheCalendar.Tag, BinaryStreamAccessMode.Read)))
                    this._Calendar = iCalendar.LoadFromStream(inputStream);
            }
        }

        public void Save()
        {
            using (Stream stream = this._ObjectHolder[BodyOfTheCalendar.Tag].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
            {
                ((iCalObjectSerializer)new iCalendarSerializer(this._Calendar)).Serialize(stream, Encoding.UTF8);
                // The stream is opened for read and write, so a shorter calendar could leave old
                // trailing bytes from a longer one. Truncating at the write position removes them.
                stream.SetLength(stream.Position);
            }
        }

        /// <summary>
        /// Adds an all-day "day off" event for every date in the current year whose weekday is in
        /// days and that has no event starting on it yet. For example, with Saturday and Sunday, a
        /// year of 104 weekend dates with 4 already used gets 100 new events. Null or empty input
        /// throws.
        /// </summary>
        public void CalculationDayOff(DayOfWeek[] days)
        {
            if (days == null || days.Length == 0)
                throw new ArgumentException("days");
            Dictionary<DayOfWeek, object> dictionary = new Dictionary<DayOfWeek, object>();
            Sets.FillDictionary<DayOfWeek, object>((IDictionary<DayOfWeek, object>)dictionary, (IList<DayOfWeek>)days);
            // Holds the start dates of existing events so they are skipped. Each date is visited
            // once, so new events need no entry here.
            Dictionary<DateTime, object> dictionary1 = new Dictionary<DateTime, object>();
            for (int index = 0; index < this._Calendar.Events.Count; ++index)
                dictionary1[this._Calendar.Events[index].Start.Date] = new object();
            int year = DateTime.Now.Year;
            DateTime dateTime = new DateTime(year, 1, 1);
            while (dateTime.Year == year)
            {
                object obj;
                if (dictionary.ContainsKey(dateTime.DayOfWeek) && !dictionary1.TryGetValue(dateTime, out obj))
                {
                    // The event is created with the calendar as its parent, so no separate add
                    // call follows.
                    Event @event = new Event((iCalObject)this._Calendar);
                    @event.UID = new Text();
                    @event.UID = (Text)Guid.NewGuid().ToString();
                    @event.Start = new iCalDateTime(dateTime);
                    // An end of start plus one day makes the event cover the whole date.
                    @event.End = @event.Start.AddDays(1);
                    @event.Summary = (Text)Resources.DayOff;
                }
                dateTime = dateTime.AddDays(1.0);
            }
        }

        /// <summary>
        /// Removes the first event that falls on selectedDate and no other. selectedDate must carry
        /// no time of day, because it is compared with midnight dates. A recurring event is checked
        /// through its occurrences within the selected year. Removing it drops the whole series,
        /// not just that date.
        /// </summary>
        public void DeleteEvent(DateTime selectedDate)
        {
            iCalDateTime startDate = new iCalDateTime(selectedDate.Year, 1, 1);
            iCalDateTime endDate = new iCalDateTime(selectedDate.Year, 12, 31);
            for (int index1 = 0; index1 < this._Calendar.Events.Count; ++index1)
            {
                Event @event = this._Calendar.Events[index1];
                List<Occurrence> occurrences = @event.GetOccurrences(startDate, endDate);
                if (occurrences.Count > 0)
                {
                    for (int index2 = 0; index2 < occurrences.Count; ++index2)
                    {
                        if (occurrences[index2].Period.StartTime.Date.Equals(selectedDate))
                        {
                            this._Calendar.RemoveChild((iCalObject)@event);
                            return;
                        }
                    }
                }
                // This also catches events whose own start matches even when no occurrence was
                // found in the year range.
                if (selectedDate.Equals(@event.Start.Date))
                {
                    this._Calendar.RemoveChild((iCalObject)@event);
                    break;
                }
            }
        }
    }
}
