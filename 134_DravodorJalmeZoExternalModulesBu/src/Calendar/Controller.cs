/*
 * Finds the calendar that applies to a department and serves it parsed as an iCalendar, keeping
 * two caches guarded by lock(this): department OID to calendar OID, and calendar OID to the loaded
 * calendar. GetCalendar resolves the OID through SearchCalendar, then loads the body through
 * _OpenCalendar. SearchCalendar prefers the DefaultCalendar property, then a single entry in
 * Calendars, and otherwise climbs to the parent object. The container callbacks keep
 * DefaultCalendar in step as calendars are added to or deleted from objects and then clear both
 * caches, while a calendar modification only drops its loaded body. Each callback handles rows one
 * by one and traces any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DDay.iCal;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using TraceContainer = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar
{
    public class Controller : IObjectContainerNotifierEx, System.IDisposable
    {
        /// <summary>
        /// Misses are cached too: a department whose search yields Unspecified is stored with that
        /// value, so later calls return null without searching until the cache is cleared.
        /// </summary>
        Dictionary<OID, OID> _DepartmentOnTheCalendar = new Dictionary<OID, OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Parsed calendars keyed by calendar OID; OnRowsModified removes them one at a time, and
        /// _ClearCache removes them all.
        /// </summary>
        Dictionary<OID, iCalendar> _OIDCalendarOnTheCalendar = new Dictionary<OID, iCalendar>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        ISession _Session;
        /// <summary>
        /// Shared result slot for SearchCalendar's recursion. It is reset to Unspecified before each
        /// search and when the caches are cleared.
        /// </summary>
        OID calendarOID = ApplicationServer.Converters.OID.Unspecified;

        public Controller(ISession session)
        {
            _Session = session;
        }
        /// <summary>
        /// Swaps in new dictionaries under the same lock GetCalendar uses and resets the shared
        /// search slot.
        /// </summary>
        private void _ClearCache()
        {
            lock (this)
            {
                _DepartmentOnTheCalendar = new Dictionary<OID, OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                _OIDCalendarOnTheCalendar = new Dictionary<OID, iCalendar>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                calendarOID = ApplicationServer.Converters.OID.Unspecified;
            }
        }
        #region IObjectContainerNotifierEx Members

        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            // Rows are indexed by ct across the parallel arrays; a failure on one row is traced
            // and the loop moves on.
            for (int ct = 0; ct < parentOIDs.Length; ct++)
            {
                try
                {
                    if (!PropertyTag.Equals(containerTags[ct], Schema.CalendarObject.Attributes.Calendars.Tag))
                        continue;

                    //Is a department
                    OID parentCatID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentOIDs[ct]);
                    
                     // Only calendars added to a department's Calendars container are handled; the
                     // parent category is looked up in the store rather than taken from
                     // parentCategoryOIDs.
                     if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCatID, Department.Category.OID))
                         continue;

                    // The returned tag is compared, not the value: an unset DefaultCalendar comes
                    // back under another tag, and then the newly added calendar becomes the
                    // default.
                    ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(parentOIDs[ct], new TPropertyTag[] { Schema.CalendarObject.Attributes.DefaultCalendar.Tag });
                    if (props == null)
                        continue; //old object maybe

                    //oid of the default calendar is not exists yet
                    if (!PropertyTag.Equals(props[0].PropertyTag, Schema.CalendarObject.Attributes.DefaultCalendar.Tag))
                    {
                        //now add a default calendar
                        _Session.ObjectDataManager.SetProperties(parentOIDs[ct], new ObjectProperty[] { ObjectPropertyBuilder.Create(newObjectOIDs[ct], Schema.CalendarObject.Attributes.DefaultCalendar.Tag) });
                    }
                    //else default calendar exsists

                    _ClearCache();

                }
                catch (Exception e)
                {
                    TraceContainer.Instance.TraceError("Calendar.Controller.OnRowsAdded:" + e.ToString());
                }
            }
        }

        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            for (int ct = 0; ct < parentOIDs.Length; ct++)
            {
                try
                {
                    // Deletions from either the Calendars or the DefaultCalendar container are
                    // considered; other containers are skipped.
                    if (!PropertyTag.Equals(containerTags[ct], Schema.CalendarObject.Attributes.Calendars.Tag) &&
                        !PropertyTag.Equals(containerTags[ct], Schema.CalendarObject.Attributes.DefaultCalendar.Tag))
                        continue;

                    //deleted now?
                    if (!_Session.ObjectDataManager.GetExistance(objectOIDs[ct]))
                        continue;

                    //Is a calendar
                    if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[ct], Schema.CalendarObject.Category.OID))
                        continue; //this is not a calendar

                    #region handling the default calendar

                    //is this default calendar?
                    ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(parentOIDs[ct], new TPropertyTag[] { Schema.CalendarObject.Attributes.DefaultCalendar.Tag });
                    if (props == null)
                        continue; //old object maybe

                    // Only when the deleted object was the default is the property removed and
                    // reassigned; the first OID still listed in Calendars becomes the new default,
                    // and if Calendars comes back under another tag the parent is left without a
                    // default.
                    if (PropertyTag.Equals(props[0].PropertyTag, Schema.CalendarObject.Attributes.DefaultCalendar.Tag) &&
                        props[0].Value.GetoidVal().IsEquals(objectOIDs[ct]))
                    {
                        //now remove the default property
                        _Session.ObjectDataManager.DeleteProperties(new OID[] { parentOIDs[ct] }, new TPropertyTag[][] { new TPropertyTag[] { Schema.CalendarObject.Attributes.DefaultCalendar.Tag } });

                        //Is this the only calendar?
                        ObjectProperty[] calendars = _Session.ObjectDataManager.GetProperties(parentOIDs[ct], new TPropertyTag[] { Schema.CalendarObject.Attributes.Calendars.Tag });
                        if (calendars == null)
                            continue;

                        if (PropertyTag.Equals(calendars[0].PropertyTag, Schema.CalendarObject.Attributes.Calendars.Tag))
                        {
                            OID[] otherCalendar = calendars[0].Value.GetMVoidVal();
                            //there is one more calendar, so set it as default
                            _Session.ObjectDataManager.SetProperties(parentOIDs[ct], new ObjectProperty[] { ObjectPropertyBuilder.Create(otherCalendar[0], Schema.CalendarObject.Attributes.DefaultCalendar.Tag) });
                        }
                    }
                    #endregion
                    #region removing last calendar consideration
                    //Is a department, and the last calendar was removed?
                    if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[ct], Department.Category.OID))
                    {
                        // The deleted object's parent is tested for the department category,
                        // inheritance included; when it fails, the object itself is deleted from
                        // the store.
                        OID parentDepartment = _Session.ObjectDataManager.AccessControlManager.GetParent(objectOIDs[ct]);
                        if (!_Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(parentDepartment, Department.Category.OID, true))
                        {
                            _Session.ObjectDataManager.DeleteObjects(new OID[] { objectOIDs[ct] });
                        }
                    }
                    #endregion
                    // Caches are cleared only for rows that get this far; rows skipped by a
                    // continue leave them as they are.
                    _ClearCache();
                }
                catch (Exception e)
                {
                    TraceContainer.Instance.TraceError("Calendar.Controller.OnRowsDeleted: " + e.ToString());
                }
            }
        }

        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            for (int ct = 0; ct < objectOIDs.Length; ct++)
            {
                try
                {
                    //Is a calendar
                    if (!OID.Equals(objectCategoryOIDs[ct], Schema.Calendar.Category.OID))
                        continue;

                    //parent is a department?
                    OID parentDep = _Session.ObjectDataManager.AccessControlManager.GetParent(objectOIDs[ct]);

                    OID parentCat = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentDep);

                    if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCat, Department.Category.OID))
                        continue; //it is not a dep

                    //it is a department's calendar then remove from cache:
                    lock (this)
                    {
                        // Only the loaded body is dropped, so the next GetCalendar parses it
                        // again; the department-to-calendar mapping stays.
                        _OIDCalendarOnTheCalendar.Remove(objectOIDs[ct]);
                    }
                }
                catch (Exception e)
                {
                    TraceContainer.Instance.TraceError("Calendar.Controller.OnRowsModified: " + e.ToString());
                }
            }
        }

        #endregion
        /// <summary>
        /// Returns null when no calendar is found. Exceptions from the search or the load reach the
        /// caller, and that step caches nothing.
        /// </summary>
        public iCalendar GetCalendar(OID departmentOID)
        {
            iCalendar retval = null;

            // This local shadows the field of the same name; only SearchCalendar fills the field.
            OID calendarOID = ApplicationServer.Converters.OID.Unspecified;
            //to find the department's calendar oid
            lock (this)
            {
                if (!_DepartmentOnTheCalendar.TryGetValue(departmentOID, out calendarOID))
                {
                    this.calendarOID = ApplicationServer.Converters.OID.Unspecified;
                    // The search runs under the lock because it reads and writes the shared
                    // calendarOID field.
                    calendarOID = SearchCalendar(departmentOID);
                    _DepartmentOnTheCalendar[departmentOID] = calendarOID;
                }
            }

            // The local copy is checked outside the lock, so a concurrent _ClearCache does not
            // change it.
            if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(calendarOID))
                return null;

            //to find the calendar object
            lock (this)
            {
                if (!_OIDCalendarOnTheCalendar.TryGetValue(calendarOID, out retval))
                {
                    // Loading happens inside the lock, so concurrent callers for any calendar wait
                    // on this store read and parse.
                    retval = _OpenCalendar(calendarOID);
                    _OIDCalendarOnTheCalendar[calendarOID] = retval;
                }
            }

            return retval;
        }

        /// <summary>
        /// The result travels through the calendarOID field: the recursive call's return is ignored
        /// and the field is returned. Example: department A has neither property and its parent B
        /// has DefaultCalendar C, so the inner call sets the field to C and A returns C. If the
        /// walk reaches a non-department object, the field still holds Unspecified.
        /// </summary>
        private OID SearchCalendar(OID departmentOID)
        {
            //is it a department?
            OID parentCatID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(departmentOID);

            if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentCatID, Department.Category.OID))
                return calendarOID;

            ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(departmentOID, new TPropertyTag[] { Schema.CalendarObject.Attributes.DefaultCalendar.Tag });
            if (props == null)
                throw new ObjectNotExist(); //old object maybe

            if (PropertyTag.Equals(props[0].PropertyTag, Schema.CalendarObject.Attributes.DefaultCalendar.Tag))
            {
                calendarOID = props[0].Value.GetoidVal();
                return calendarOID;
            }
            ObjectProperty[] calendars = _Session.ObjectDataManager.GetProperties(departmentOID, new TPropertyTag[] { Schema.CalendarObject.Attributes.Calendars.Tag });
            if (calendars == null)
                throw new ObjectNotExist(); //old object maybe
            

            if (PropertyTag.Equals(calendars[0].PropertyTag, Schema.CalendarObject.Attributes.Calendars.Tag))
            {
                OID[] otherCalendar = calendars[0].Value.GetMVoidVal();
                // Several entries with no default are rejected; an empty list gives Unspecified
                // and ends the walk there.
                if (otherCalendar.Length > 1)
                    throw new ApplicationException(Resources.ManyCalendarsExceptionText);

                calendarOID = otherCalendar.Length > 0 ? otherCalendar[0] : ApplicationServer.Converters.OID.Unspecified;
                return calendarOID;
            }

            // Reached only when neither property comes back under its own tag.
            OID parentOID = _Session.ObjectDataManager.AccessControlManager.GetParent(departmentOID);
            SearchCalendar(parentOID);
            return calendarOID;
        }

        private iCalendar _OpenCalendar(OID calendarOID)
        {
            iCalendar calendar = null;
            //the Calendar object has at least one property
            ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(calendarOID, new TPropertyTag[] { Schema.Calendar.Attributes.BodyOfTheCalendar.Tag });
            if (props == null)
                throw new ObjectNotExist();

            // The body normally comes back inline as binary and is parsed from memory.
            if (PropertyTag.Equals(props[0].PropertyTag, Schema.Calendar.Attributes.BodyOfTheCalendar.Tag))
            {
                calendar = iCalendar.LoadFromStream(new MemoryStream(props[0].Value.GetbinVal()));
            }
            else if (props[0].Value.Discriminator == DS.ptError.ConstVal && props[0].Value.GetlErr() == unchecked((int)0x80040305))
            {
                using (StreamEx stream = _Session.ObjectDataManager.UpdateBinaryStream(calendarOID, Schema.Calendar.Attributes.BodyOfTheCalendar.Tag, ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read))
                {
                    calendar = iCalendar.LoadFromStream(stream);
                }
            }
            else
                throw new JalmeZoException(String.Format(Resources.NoCalendarBody, calendarOID.ToStringRepresentation()));

            return calendar;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases nothing; the session given to the constructor is left alone.
        /// </summary>
        public void Dispose()
        {
            
        }

        #endregion
    }
}
