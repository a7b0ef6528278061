/*
 * Resolves department integration settings into IDepartmentInfo objects from stored object
 * properties. GetDepartment starts from a user, reads the user's Department, and may hop once to
 * the department named in UseDepartmentSettings. GetDepartments lists departments whose
 * IntegrationEnabled is true. Both end in _GetDepartment, which reads the name, URL, token and
 * inbox folder and throws when any is missing or integration is off. Property arrays are read by
 * position, so each index is paired with a tag check before its value is used.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Department
{
    internal class DepartmentFactory : IDepartmentFactory
    {
        private JalmeZoDD.IObjectDataManager _Obj = null;

        public DepartmentFactory(JalmeZoDD.IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        /// <summary>
        /// Throws ObjectNotExists when the user or the chosen department returns no properties, and
        /// ApplicationException when the user has no Department entry.
        /// </summary>
        public IDepartmentInfo GetDepartment(DS.OID userID)
        {
            DS.ObjectProperty[] props = _Obj.GetProperties(userID,new DS.TPropertyTag[] { BL.Schema.Employee.Attributes.Department.Tag });

            if (props == null)
                throw new JalmeZoDD.ObjectNotExists(
                    String.Format(Resource.FailedGetPropDepartmentError, userID.ToStringRepresentation()));

            // The value is used only when the entry carries the requested tag; otherwise the user
            // counts as having no department.
            if (!props[0].PropertyTag.IsEquals(BL.Schema.Employee.Attributes.Department.Tag))
                throw new ApplicationException(String.Format(Resource.FailedGetPropDepartmentError, userID.ToStringRepresentation()));

            DS.OID depID = props[0].Value.GetoidVal();

            DS.ObjectProperty[] dep_props = _Obj.GetProperties(depID, new DS.TPropertyTag[] {
                 Schema.Settings.Attributes.IntegrationEnabled.Tag , // 0
                Schema.Settings.Attributes.UseDepartmentSettings.Tag // 1
            });

            if (dep_props == null)
            {
                throw new JalmeZoDD.ObjectNotExists(
                   String.Format(Resource.DepartmentNotExistError, depID.ToStringRepresentation()));
            }

            // Работаем с настройками вышестоящего департамента 

            if (dep_props[1].PropertyTag.IsEquals(Schema.Settings.Attributes.UseDepartmentSettings.Tag))
            {
                // Example: department D with IntegrationEnabled false, or no such entry, and
                // UseDepartmentSettings pointing at P resolves to P; with IntegrationEnabled true,
                // D itself is used. Only one hop is taken, and P must itself have integration
                // enabled or _GetDepartment throws.
                bool activate = false;
                if (dep_props[0].PropertyTag.IsEquals(Schema.Settings.Attributes.IntegrationEnabled.Tag))
                {
                    activate = dep_props[0].Value.GetbVal(); 
                }

                if (!activate)
                {
                    depID = dep_props[1].Value.GetoidVal();
                }
            }

            // When UseDepartmentSettings is absent, D is passed on unchanged, so a disabled D ends
            // in an IntegrationNotEnabledForDepartment error.
            return _GetDepartment(depID);
        }

        public IDepartmentInfo GetDepartmentInfo(DS.OID departmentID)
        {
            return _GetDepartment(departmentID);
        }

        /// <summary>
        /// Returns null when the restriction matches no department, but an empty array when every
        /// match fails in _GetDepartment, so callers must handle both.
        /// </summary>
        public IDepartmentInfo[] GetDepartments()
        {
            Converters.Restrictions.PropertyRestrictionHelper prop_act_restr = new Converters.Restrictions.PropertyRestrictionHelper(Schema.Settings.Attributes.IntegrationEnabled.Tag,
                true, DS.relopEQ.ConstVal);

            Converters.Restrictions.TableRestrictionHelper rh = new Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, prop_act_restr);
           
            // Children of the department dictionary folder via AllDepartments, filtered on
            // IntegrationEnabled equal to true.
            DS.OID[] deps = _Obj.GetChildren(new DS.OID[] { BL.Schema.DepartmentDictionary.Folder.OID }, 
                new DS.TPropertyTag[] { BL.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag }, rh);

            if (deps == null || deps.Length == 0)
                return null;

            List<IDepartmentInfo> list = new List<IDepartmentInfo>();

            foreach (DS.OID oid in deps)
            {
                // A department with a missing name, URL, token or inbox folder is traced and
                // skipped instead of aborting the whole list.
                try
                {
                    IDepartmentInfo dep = _GetDepartment(oid);

                    list.Add(dep);
                }
                catch (Exception exc)
                {
                    TraceSources.Main.Instance.TraceError(exc.Message);
                }
                
            }

            return list.ToArray();
        }

        /// <summary>
        /// Reads five properties at fixed indexes 0 to 4 and builds a DepartmentInfo. The name is
        /// resolved first so every later error message can name the department instead of its OID.
        /// </summary>
        private IDepartmentInfo _GetDepartment(DS.OID depID)
        {
            DS.ObjectProperty[] dep_props = _Obj.GetProperties(depID, new DS.TPropertyTag[] {
                 Schema.Settings.Attributes.IntegrationEnabled.Tag , // 0
                Schema.Settings.Attributes.URL.Tag, // 1
                Schema.Settings.Attributes.Token.Tag,
                 Schema.Department.Attributes.VchasnoInboxFolder.Tag, // 3
                JalmeZoDD.Schema.PropertyTags.DisplayName // 4
            });

            if (dep_props == null)
            {
                throw new JalmeZoDD.ObjectNotExists(
                   String.Format(Resource.DepartmentNotExistError, depID.ToStringRepresentation()));
            }

            // Имя департамента для сообщения об ошибке
            if (!dep_props[4].PropertyTag.IsEquals(JalmeZoDD.Schema.PropertyTags.DisplayName))
            {
                throw new ApplicationException(
                    String.Format(Resource.DepartmentWithoutName, depID.ToStringRepresentation()));
            }

            string dep_name = _GetStrData(dep_props, JalmeZoDD.Schema.PropertyTags.DisplayName, 4, Resource.DepartmentWithoutName, depID.ToStringRepresentation());

            // Integration must be both present and true; either failure uses the same message.
            if (!dep_props[0].PropertyTag.IsEquals(Schema.Settings.Attributes.IntegrationEnabled.Tag))
                throw new ApplicationException(String.Format(Resource.IntegrationNotEnabledForDepartment, dep_name));

            if (!dep_props[0].Value.GetbVal())
                throw new ApplicationException(String.Format(Resource.IntegrationNotEnabledForDepartment, dep_name));

            // URL, token and inbox folder are all mandatory; each has its own error message
            // formatted with the department name.
            string url = _GetStrData(dep_props, Schema.Settings.Attributes.URL.Tag, 1, Resource.URLNotFound, dep_name);
            string token = _GetStrData(dep_props, Schema.Settings.Attributes.Token.Tag, 2, Resource.TokenNotFound, dep_name);
            DS.OID vchasno_folder_oid = _GetOIDData(dep_props, Schema.Department.Attributes.VchasnoInboxFolder.Tag, 3, 
                Resource.VchasnoInboxFolderNotSpecifiedFoundForDepartment, dep_name);

            IDepartmentInfo dep_info = new DepartmentInfo(depID, dep_name, url, token, vchasno_folder_oid);
            return dep_info;
        }

        /// <summary>
        /// Looks up by position: accepts the entry at index only when it carries tag, otherwise
        /// throws errorPattern formatted with departmentName.
        /// </summary>
        private string _GetStrData(DS.ObjectProperty[] depProps, DS.TPropertyTag tag, int index, string errorPattern, string departmentName)
        {
            if (!depProps[index].PropertyTag.IsEquals(tag))
                throw new ApplicationException(String.Format(errorPattern, departmentName));
            return depProps[index].Value.GetstrVal(); 
        }

        /// <summary>
        /// Same check as _GetStrData, returning an OID value.
        /// </summary>
        private DS.OID _GetOIDData(DS.ObjectProperty[] depProps, DS.TPropertyTag tag, int index, string errorPattern, string departmentName)
        {
            if (!depProps[index].PropertyTag.IsEquals(tag))
                throw new ApplicationException(String.Format(errorPattern, departmentName));
            return depProps[index].Value.GetoidVal(); 
        }
    }
}
