/*
 * Base class for the per-type field generators. It keeps the field tag given to the constructor
 * and holds a set of flags that generators and their callers can read and write. Its defaults are
 * meant to be overridden: FieldProperty yields an empty property and ValueForScript yields an
 * empty string.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    public class BaseGenerator
    {
        DS.TPropertyTag _FieldTag;
        bool _IsCurrentUser = false;
        bool _IsCurrentDepartment = false;
        bool _IsDateNow = false;
        bool _IsDateToday = false;
        bool _IsLinkToTheParentDocument = false;
        bool _IsFromParentDocument = false;

        public BaseGenerator(DS.TPropertyTag fieldTag, Object value, DS.TPropertyTag parentFieldTag)
        {
            _FieldTag = fieldTag;
        }

        public DS.TPropertyTag FieldTag
        {
            get { return _FieldTag; }
        }

        /// <summary>
        /// Every read returns a new ObjectProperty and the setter discards its value, so nothing is
        /// stored here unless a subclass overrides the property.
        /// </summary>
        public virtual DS.ObjectProperty FieldProperty
        {
            get { return new DS.ObjectProperty(); }
            set { }
        }

        public virtual bool IsCurrentUser
        {
            get { return _IsCurrentUser; }
            set { _IsCurrentUser = value; }
        }

        public virtual bool IsCurrentDepartment
        {
            get { return _IsCurrentDepartment; }
            set { _IsCurrentDepartment = value; }
        }

        public virtual bool IsDateNow
        {
            get { return _IsDateNow; }
            set { _IsDateNow = value; }
        }

        public virtual bool IsDateToday
        {
            get { return _IsDateToday; }
            set { _IsDateToday = value; }
        }

        public virtual bool IsLinkToTheParentDocument
        {
            get { return _IsLinkToTheParentDocument; }
            set { _IsLinkToTheParentDocument = value; }
        }

        public virtual bool IsFromParentDocument
        {
            get { return _IsFromParentDocument; }
            set { _IsFromParentDocument = value; }
        }

        /// <summary>
        /// An empty string means there is no script block for this field, and the derived
        /// generators use the same convention.
        /// </summary>
        public virtual string ValueForScript
        {
            get { return ""; }
        }
    }
}
