/*
 * Display-name attribute whose constructor argument is a resource key. Setting NameResourceType
 * looks up a public static property of that name on the resource type, and DisplayName then
 * returns that property's value, falling back to the key itself when no such property exists.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace JalmeZo.Web.Extenders
{
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private PropertyInfo _NameProperty;
        private Type _ResourceType;


        public LocalizedDisplayNameAttribute(string displayNameKey)
            : base(displayNameKey)
        {
        }

        public Type NameResourceType
        {
            get
            {
                return _ResourceType;
            }
            set
            {
                _ResourceType = value;
                _NameProperty = _ResourceType.GetProperty(base.DisplayName, BindingFlags.Static | BindingFlags.Public);
            }
        }

        public override string DisplayName
        {
            get
            {
                if (_NameProperty == null)
                    return base.DisplayName;
                return (string)_NameProperty.GetValue(_NameProperty.DeclaringType, null);
            }
        }
    }
}
