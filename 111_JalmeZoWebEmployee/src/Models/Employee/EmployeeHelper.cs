/*
 * Builds read-only field settings for the employee card, using a DocumentCardHelper created over
 * the same session and form model. Each named property builds its settings on first read, marks
 * them disabled and caches them in its own field. GetSimpleControlSettings does the same for any
 * tag through a dictionary. The local telephone number is the exception: it is assembled directly
 * from the form model's property values rather than through the card helper. Two flags report
 * whether the card's category is, or inherits from, the employee category and whether the acting
 * user belongs to the human resources group.
 */
#region Usings

using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.Models;
using System.Collections.Generic;
using DS;
using EmployeeSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

#endregion

namespace JalmeZo.Web.Employee.Models.Employee
{
    public class EmployeeHelper : IDisposable
    {
        private readonly IJalmeZoSession _JalmeZoSession;

        private readonly PartialFormModel    _PartialFormModel;
        /// <summary>
        /// Shares the session and form model given to the constructor, so every field row it
        /// creates describes the same object as _PartialFormModel.
        /// </summary>
        private readonly DocumentCardHelper _DocumentCardHelper;

        /// <summary>
        /// Backing fields for the lazily built settings. Null means not yet built, so a property
        /// whose creation returned null tries again on its next read.
        /// </summary>
        private SimpleControlSettings _FullNameSettings;
        private SimpleControlSettings _DescriptionSettings;
        private SimpleControlSettings _PositionSettings;
        private SimpleControlSettings _ManagerSettings;
        private SimpleControlSettings _EmployeeNumberSettings;
        private SimpleControlSettings _OrganizationSettings;
        private SimpleControlSettings _DepartmentSettings;
        private SimpleControlSettings _OfficeSettings;

        private SimpleControlSettings _LocalTelephoneNumberSettings;
        
        private SimpleControlSettings _StateSettings;
        private SimpleControlSettings _GeographicalLocationSettings;

        /// <summary>
        /// Cache for GetSimpleControlSettings keyed by property tag. It is separate from the
        /// named-property fields, so a tag reached through both paths yields two distinct settings
        /// objects.
        /// </summary>
        private readonly Dictionary<TPropertyTag, SimpleControlSettings> _Controls = new Dictionary<TPropertyTag, SimpleControlSettings>();
        
        public EmployeeHelper(IJalmeZoSession jalmeZoSession, PartialFormModel partialFormModel)
        {
            _JalmeZoSession = jalmeZoSession;
            _PartialFormModel = partialFormModel;
            _DocumentCardHelper = new DocumentCardHelper(jalmeZoSession, partialFormModel);
        }

        public bool IsEmployee
        {
            // Counts inheritance, so a category derived from the employee category also yields
            // true.
            get { return _DocumentCardHelper.Category.IsOrInheritedFrom(EmployeeSchema.Category.OID); }
        }

        public SimpleControlSettings FullNameSettings
        {
            get 
            {
                if (_FullNameSettings == null)
                {
                    // No null check follows, so a display-name row is required here; if
                    // CreateFieldRowControl returned null, setting IsDisabled would throw a
                    // NullReferenceException.
                    _FullNameSettings = _DocumentCardHelper.CreateFieldRowControl(PropertyTags.DisplayName);
                    _FullNameSettings.IsDisabled = true;
                }
                return _FullNameSettings; 
            }
        }

        public SimpleControlSettings DescriptionSettings
        {
            get 
            {
                if (_DescriptionSettings == null)
                {
                    // Like the display name, the description row is required to exist, since it is
                    // disabled without a null check.
                    _DescriptionSettings = _DocumentCardHelper.CreateFieldRowControl(PropertyTags.Description);
                    _DescriptionSettings.IsDisabled = true;
                }
                return _DescriptionSettings; 
            }
        }

        public SimpleControlSettings PositionSettings
        {
            get 
            {
                if (_PositionSettings == null)
                {
                    _PositionSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.Position.Tag);
                    // Returning before disabling leaves the backing field null, so a card without
                    // a position attribute gives the caller null now and a fresh attempt on the
                    // next read; the properties below follow the same pattern.
                    if (_PositionSettings == null) return null;
                    _PositionSettings.IsDisabled = true;
                }
                return _PositionSettings; 
            }
        }

        public SimpleControlSettings ManagerSettings
        {
            get 
            {
                if (_ManagerSettings == null)
                {
                    _ManagerSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.Manager.Tag);
                    if (_ManagerSettings == null) return null;
                    _ManagerSettings.IsDisabled = true;
                }
                return _ManagerSettings; 
            }
        }

        public SimpleControlSettings EmployeeNumberSettings
        {
            get 
            {
                if (_EmployeeNumberSettings == null)
                {
                    _EmployeeNumberSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.EmployeeNumber.Tag);
                    if (_EmployeeNumberSettings == null) return null;
                    _EmployeeNumberSettings.IsDisabled = true;
                }
                return _EmployeeNumberSettings; 
            }
        }

        public SimpleControlSettings OrganizationSettings
        {
            get 
            {
                if (_OrganizationSettings == null)
                {
                    _OrganizationSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.Organization.Tag);
                    if (_OrganizationSettings == null) return null;
                    _OrganizationSettings.IsDisabled = true;
                }
                return _OrganizationSettings; 
            }
        }

        public SimpleControlSettings DepartmentSettings
        {
            get 
            {
                if (_DepartmentSettings == null)
                {
                    _DepartmentSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.Department.Tag);
                    if (_DepartmentSettings == null) return null;
                    _DepartmentSettings.IsDisabled = true;
                }
                return _DepartmentSettings; 
            }
        }

        public SimpleControlSettings OfficeSettings
        {
            get 
            {
                if (_OfficeSettings == null)
                {
                    _OfficeSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.Office.Tag);
                    if (_OfficeSettings == null) return null;
                    _OfficeSettings.IsDisabled = true;
                }
                return _OfficeSettings; 
            }
        }

        public SimpleControlSettings LocalTelephoneNumberSettings
        {
            get
            {
                if (_LocalTelephoneNumberSettings == null)
                {
                    // Only a non-empty string array counts, and its first element becomes the
                    // shown value. For example, {"101","102"} shows "101", while null, a non-array
                    // or an empty array shows an empty string.
                    var propertyNames = _PartialFormModel.GetPropertyValue("Local telephone number") as string[];

                    // Built by hand rather than through the card helper, so the binding name is
                    // "Properties[Local telephone number]" and the control type is the literal 30.
                    // The object OID and prefix are copied from the form model so the row binds to
                    // the same object as the others.
                    _LocalTelephoneNumberSettings = new SimpleControlSettings
                        {
                            PropertyName = string.Format("Properties[{0}]", "Local telephone number"),
                            Property = propertyNames != null && propertyNames.Length != 0 ? propertyNames[0] : string.Empty,
                            Type = 30,
                            ObjectOID = _PartialFormModel.ObjectOID,
                            Prefix = _PartialFormModel.Prefix,
                            IsDisabled = true
                        };
                }

                return _LocalTelephoneNumberSettings;
            }
        }

        public SimpleControlSettings StateSettings
        {
            get 
            {
                if (_StateSettings == null)
                {
                    _StateSettings = _DocumentCardHelper.CreateFieldRowControl(EmployeeSchema.Attributes.State.Tag);
                    if (_StateSettings == null) return null;
                    _StateSettings.IsDisabled = true;
                }
                return _StateSettings; 
            }
        }

        public SimpleControlSettings GeographicalLocationSettings
        {
            get 
            {
                if (_GeographicalLocationSettings == null)
                {
                    // The tag comes from the ObjectWithLocation schema rather than the employee
                    // schema, but the row is built and disabled the same way.
                    _GeographicalLocationSettings = _DocumentCardHelper.CreateFieldRowControl(ObjectWithLocation.Attributes.GeographicalLocation.Tag);
                    if (_GeographicalLocationSettings == null) return null;
                    _GeographicalLocationSettings.IsDisabled = true;
                }
                return _GeographicalLocationSettings; 
            }
        }

        /// <summary>
        /// Empty body: disposing leaves the card helper and all cached settings untouched.
        /// </summary>
        public void Dispose()
        {
        }

        public bool IsHumanResourcesDepartment
        {
            get
            {
                // Uses the session held by the form model, not the one passed to the constructor,
                // and checks the acting user against the human resources group OID.
                return _PartialFormModel.JalmeZoSession.AccessControlManager.UserManagment
                        .IsUserInGroup(_PartialFormModel.JalmeZoSession.ActingUserOID, HumanResourcesDepartment.OID);
            }
        }

        public SimpleControlSettings GetSimpleControlSettings(TPropertyTag tag)
        {
            SimpleControlSettings cachedSettings;
            // A cache hit returns the same instance as before, so changes a caller makes to it are
            // seen by every later caller for that tag.
            if (_Controls.TryGetValue(tag, out cachedSettings))
            {
                return cachedSettings;
            }
            
            var settings = _DocumentCardHelper.CreateFieldRowControl(tag);
            // A missing row is returned as null without being cached, so the next call for this
            // tag asks the card helper again.
            if (settings == null)
            {
                return null;
            }

            // This is the only place _Controls is written, so every cached entry is already
            // disabled.
            settings.IsDisabled = true;
            _Controls[tag] = settings;

            return settings;
        }
    }
}
